namespace Quaretix.InShop.Designer.Languages
{
    /// <summary>
    /// English texts of the "SocialNetworks" table, the social networks settings. BaseLanguage finds the
    /// table by this class's name and reads its lines as "[key]=value"; keys are not case sensitive.
    /// </summary>
    public class SocialNetworksTextTable
    {
        public static readonly string[] strings = new string[]
        {
            "[SocialNetworks.chbLikeFacebook]=Like button (Facebook)",
            "[SocialNetworks.chbLikeGoogle]=+1 button (Google+)",
            "[SocialNetworks.chbLikeTweet]=Tweet button (Twitter)",
            "[SocialNetworks.chbShowILike]=Show buttons for sharing on social networks in the product detail",
            "[SocialNetworks.gbShowProfileSkin]=Display mode",
            "[SocialNetworks.infoPanelText]=Set the buttons of social networks shown on the shop's pages. ",
            "[SocialNetworks.lPosition]=Position of the link on the page",
            "[SocialNetworks.lThumbProfile]=Preview of the link to the profile",
            "[SocialNetworks.rbCustomLike]=Use the AddThis.com code or own code",
            "[SocialNetworks.rbCustomSkin]=Own code for the link to the Facebook profile",
            "[SocialNetworks.rbStandardLike]=Show the standard buttons",
            "[SocialNetworks.rbStandardSkin]=Plugin only with the logo and name of the page",
            "[SocialNetworks.rbWithFaces]=Plugin with the name and logo of the page including the list of fans",
            "[SocialNetworks.tbILikeBox]=Sharing on social networks",
            "[SocialNetworks.Title]=Social networks",
        };
    }
}
