/*
 * Operand for a $-prefixed token; Name is the token without its first character, so "$price" gives
 * "price".
 */
namespace Quaretix.InShop.ShopManager
{
    public class VariableOperand:Operand
    {
        private string _name;

        #region Properties
        public string Name
        {
            get { return this._name; }
        }

        #endregion Properties

        public VariableOperand(object value):base(value)
        {
            this._name = value.ToString().Substring(1); //remove the $
        }
    }
}
