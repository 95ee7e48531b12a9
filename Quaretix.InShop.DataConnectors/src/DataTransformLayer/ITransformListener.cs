/*
 * Groups three handlers a listener supplies: one before a transform, one after it, and one for
 * messages raised by an XSLT stylesheet.
 */
using System.Xml.Xsl;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public interface ITransformListener
    {
        void BeforeTransformHandler(object sender, TransformEventArgs e);
        void AfterTransformHandler(object sender, TransformEventArgs e);
        void XsltMessageEncounteredHandler(object sender, XsltMessageEncounteredEventArgs e);
    }
}
