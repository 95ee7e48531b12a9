<%@ Control Language="C#" %>
[<shop:If runat="server" Expression="2 + 3 > 4" Then="greater" Else="smaller" />]
[<shop:If runat="server" Expression="2 + 3 > 6" Then="greater" Else="smaller" />]
[<shop:Evaluate runat="server" Expression="2 + 3" />]
