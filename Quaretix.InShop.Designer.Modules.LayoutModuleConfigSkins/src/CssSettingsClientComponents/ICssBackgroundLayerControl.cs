/*
 * Contract for a control that edits one CSS background layer: its image and URL, attachment,
 * repeat and position, with problems reported through OnWarning.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Utils.CSSParser;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public interface ICssBackgroundLayerControl
    {

        String ImageUrl { set; get; }

        String Image { set; get; }

        BackgroundElement.AttachmentEnum BackgroundAttachment { set; get; }

        BackgroundElement.RepeatEnum BackgroundRepeat { set; get; }

        String BackgroundPosition { set; get; }        

        event EventHandler<WarningEventArgs> OnWarning;        
    }
}
