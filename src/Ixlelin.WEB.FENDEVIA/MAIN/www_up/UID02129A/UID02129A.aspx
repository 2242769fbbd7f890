<%@ Page Language="C#" %>
<%
    Ixlelin.UserPanel.UID02129AUI objUI = new Ixlelin.UserPanel.UID02129AUI();
    objUI.OnInit(Context);
    objUI.Process();
    objUI.Render(new HtmlTextWriter(Response.Output));
%>
