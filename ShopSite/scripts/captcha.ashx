<%@ WebHandler Language="C#" Class="CaptchaGenerator.captcha" %>
