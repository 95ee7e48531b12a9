/*
 * Holds a constraint name, SQL expression, SQL field name and SQL join as plain settable
 * properties. Each type can be built empty or handed, with an XML node, to
 * BusinessLayerConfig.LoadFromNode. SelectField adds no members.
 */
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
	public class AvalaibleSelectField
	{
		public AvalaibleSelectField()
		{ }

		public AvalaibleSelectField(XmlNode node)
		{
			Quaretix.InShop.BusinessLayer.BusinessConfig.BusinessLayerConfig.LoadFromNode(this, node);
		}

		#region Properties

		private string _ConstraintName;
		public string ConstraintName
		{
			get { return _ConstraintName; }
			set { _ConstraintName = value; }
		}

		private string _SqlExpression;
		public string SqlExpression
		{
			get { return _SqlExpression; }
			set { _SqlExpression = value; }
		}

		private string _SqlFieldName;
		public string SqlFieldName
		{
			get { return _SqlFieldName; }
			set { _SqlFieldName = value; }
		}

		public string SqlJoin { get; set; }

        #endregion
    }

	public class SelectField : AvalaibleSelectField
	{
		public SelectField()
		{ }

		/// <summary>
		/// The implicit base call is to the parameterless constructor, so LoadFromNode runs once,
		/// from here, not also from the base node constructor.
		/// </summary>
		public SelectField(XmlNode node)
		{
			Quaretix.InShop.BusinessLayer.BusinessConfig.BusinessLayerConfig.LoadFromNode(this, node);
		}
	}
}
