namespace Quaretix.InShop.Utils.CSSParser
{
    /// <summary>
    /// Base of the parsed CSS values (colours, numbers, gradients, background layers, transforms);
    /// comparison and evaluation are the virtuals of BaseElement.
    /// </summary>
    public abstract class BaseCssValue : BaseElement
    {
        protected bool isEmpty = true;
        protected bool isValid = true;

        protected BaseCssValue()
        {
        }

        protected BaseCssValue(string rawValue)
        {
            RawValue = rawValue;
            isEmpty = string.IsNullOrEmpty(rawValue);
        }

        public bool IsEmpty { get { return isEmpty; } }

        public bool IsValid { get { return isValid; } }
    }
}
