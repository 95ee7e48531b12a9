<%@ Control Language="C#" %>
<h2>Vítejte v administraci obchodu</h2>
<p>Vyberte v nabídce, co chcete spravovat.</p>
