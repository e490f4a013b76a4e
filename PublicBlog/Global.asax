<%@ Application Codebehind="Global.asax.cs" Inherits="PublicBlog.MvcApplication" Language="C#" %>
