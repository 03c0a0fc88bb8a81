<%@ Application Codebehind="Global.asax.cs" Inherits="final_project.MvcApplication" Language="C#" %>
