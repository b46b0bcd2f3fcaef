-- The part of SQL Server's pubs database that WebForm1 reads, with a few rows.
CREATE TABLE authors (au_id TEXT PRIMARY KEY, au_lname TEXT, au_fname TEXT);
CREATE TABLE titleauthor (au_id TEXT, title_id TEXT, au_ord INTEGER, royaltyper INTEGER);
CREATE TABLE titles (title_id TEXT PRIMARY KEY, title TEXT);
INSERT INTO authors VALUES ('213-46-8915', 'Green', 'Marjorie'), ('172-32-1176', 'White', 'Johnson');
INSERT INTO titleauthor VALUES ('213-46-8915', 'BU1032', 2, 40), ('213-46-8915', 'BU2075', 1, 100),
  ('172-32-1176', 'PS3333', 1, 100);
INSERT INTO titles VALUES ('BU1032', 'The Busy Executive''s Database Guide'),
  ('BU2075', 'You Can Combat Computer Stress!'), ('PS3333', 'Prolonged Data Deprivation: Four Case Studies');
