<%@ Application Inherits="csDemoSnippet.Global" %>
