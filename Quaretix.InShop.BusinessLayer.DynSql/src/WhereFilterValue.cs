using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
	/// <summary>
	///	Konkranii splatnost WHERE podminky
	/// </summary>
	public class WhereFilterValue : BusinessLayer.DynSql.IFilter
	{
		/// <summary>
		///	definice omezujcho parametru
		/// </summary>
		private ConstraintDef _ConstraintConfig;

		/// <summary>
		/// nadazen seskupen
		/// </summary>
		protected FilterBindOperator _Parent;

		/// <summary>
		/// operator porovnan
		/// </summary>
		private EnumCompareOperator _CompareOperator;

		/// <summary>
		///	operator - pro ostaio se ponech jako string
		/// </summary>
		private string _Operator;

		/// <summary>
		///	nastaven operatoru porovnan
		/// </summary>
		/// <param name="op">operator jako string</param>
		public void SetOperator(string op)
		{
			switch (op.ToUpper())
			{
				case "=" :
					_CompareOperator = EnumCompareOperator.ISEQUAL;
					_Operator = op;
					break;
				case ">" :
					_CompareOperator = EnumCompareOperator.HIGHER;
					_Operator = op;
					break;
				case ">=" :
					_CompareOperator = EnumCompareOperator.HIGHEREQUAL;
					_Operator = op;
					break;
				case "<" :
					_CompareOperator = EnumCompareOperator.LESS;
					_Operator = op;
					break;
				case "<=" :
					_CompareOperator = EnumCompareOperator.LESSEQUAL;
					_Operator = op;
					break;
				case "LIKE" :
					_CompareOperator = EnumCompareOperator.LIKE;
					_Operator = op.ToUpper();
					break;
				case "!LIKE" :
					_CompareOperator = EnumCompareOperator.NOTLIKE;
					_Operator = "NOT LIKE";
					break;
				case "<>" :
					_CompareOperator = EnumCompareOperator.NONEQUAL;
					_Operator = op;
					break;
				case "CONTAINS" :
					_CompareOperator = EnumCompareOperator.CONTAINS;
					_Operator = op.ToUpper();
					break;
				case "FREETEXT" :
					_CompareOperator = EnumCompareOperator.FREETEXT;
					_Operator = op.ToUpper();
					break;
				case "IS NULL" :
					_CompareOperator = EnumCompareOperator.ISNULL;
					_Operator = op.ToUpper();
					break;
				case "IS NOT NULL" :
					_CompareOperator = EnumCompareOperator.ISNOTNULL;
					_Operator = op.ToUpper();
					break;
				case "EXISTS" :
					_CompareOperator = EnumCompareOperator.EXISTS;
					_Operator = op.ToUpper();
					break;
                case "&=":
					_CompareOperator = EnumCompareOperator.BITWISEANDEQUAL;
                    _Operator = op;
					break;
                case "BETWEEN":
                    _CompareOperator = EnumCompareOperator.BETWEEN;
                    _Operator = op;
                    break;
                case "INRANGE":
                    _CompareOperator = EnumCompareOperator.INRANGE;
                    _Operator = op;
                    break;
                case "NOTDEFINED":
					_CompareOperator = EnumCompareOperator.NOTDEFINED;
                    _Operator = "";
					break;
                case "NOTDEFINEDWITHVALUE":
					_CompareOperator = EnumCompareOperator.NOTDEFINEDWITHVALUE;
                    _Operator = "";
					break;
			}
		}

		/// <summary>
		/// operator porovnan
		/// </summary>
		public EnumCompareOperator CompareOperator
		{
			get
			{
				return _CompareOperator;
			}
			set
			{
				_CompareOperator = value;
				switch (value)
				{
					case EnumCompareOperator.ISEQUAL:
						_Operator = "=";
						break;
					case EnumCompareOperator.HIGHER:
						_Operator = ">";
						break;
					case EnumCompareOperator.HIGHEREQUAL:
						_Operator = ">=";
						break;
					case EnumCompareOperator.LESS:
						_Operator = "<";
						break;
					case EnumCompareOperator.LESSEQUAL:
						_Operator = "<=";
						break;
					case EnumCompareOperator.LIKE:
						_Operator = "LIKE";
						break;
					case EnumCompareOperator.NOTLIKE:
						_Operator = "NOT LIKE";
						break;
					case EnumCompareOperator.NONEQUAL:
						_Operator = "<>";
						break;
					case EnumCompareOperator.CONTAINS:
						_Operator = "CONTAINS";
						break;
					case EnumCompareOperator.FREETEXT:
						_Operator = "FREETEXT";
						break;
					case EnumCompareOperator.ISNULL:
						_Operator = "IS NULL";
						break;
					case EnumCompareOperator.ISNOTNULL:
						_Operator = "IS NOT NULL";
						break;
					case EnumCompareOperator.NOTDEFINED:
					case EnumCompareOperator.NOTDEFINEDWITHVALUE:
                        _Operator = string.Empty;
						break;
					case EnumCompareOperator.EXISTS:
						_Operator = "EXISTS";
						break;
					case EnumCompareOperator.BITWISEANDEQUAL:
						_Operator = "&=";
						break;
					case EnumCompareOperator.BETWEEN:
						_Operator = "BETWEEN";
						break;
					case EnumCompareOperator.INRANGE:
						_Operator = "INRANGE";
						break;
				}

				if (OnChangedAttrs != null) OnChangedAttrs(new System.EventArgs());
			}
		}

		internal string GetHashKey()
		{
			string sValue;
			if (Value == null) sValue = "<NULL>"; else sValue = Value.ToString();

			return ConstraintConfig.Name + _Operator + sValue;
		}

		/// <summary>
		/// operator jako string
		/// </summary>
		public string Operator
		{
			get
			{
				return _Operator;
			}
		}

		/// <summary>
		/// zle korenovy element objektu
		/// </summary>
		/// <returns>korenovy element</returns>
		private FilterBindOperator FindRoot()
		{
			return this.Parent.FindRoot();
		}

		/// <summary>
		///	definice omezujcch podmnek
		/// </summary>
		private WhereConstraint _WhereConstraint;

		/// <summary>
		///	definice omezujcho parametru
		/// </summary>
		public ConstraintDef ConstraintConfig
		{
			get
			{
				return _ConstraintConfig;
			}
		}

		/// <summary>
		///	definice omezujcch podmnek
		/// </summary>
		public WhereConstraint WhereConstraint
		{
			get
			{
				return _WhereConstraint;
			}
			set
			{
				_WhereConstraint = value;
			}
		}

		/// <summary>
		/// nadazen seskupen
		/// </summary>
		public FilterBindOperator Parent
		{
			get
			{
				return _Parent;
			}
		}

		/// <summary>
		/// aktualn jazykov term naen
		/// </summary>
		public EnumLanguageTerm CurrentLanguageTerm
		{
			get
			{
				return _CurrentLanguageTerm;
			}
			set
			{
				_CurrentLanguageTerm = value;
			}
		}
		/// <summary>
		/// aktualn jazykov term naen
		/// </summary>
		private EnumLanguageTerm _CurrentLanguageTerm = EnumLanguageTerm.Czech;


        /// <summary>
        ///	jednoznan identifiktor parametru pro sql
        /// </summary>
        public string ParamUID { get; set; }
		
		/// <summary>
		///	hledan hodnota
		/// </summary>
		private object _Value;
		
		/// <summary>
		/// hledan hodnota
		/// </summary>
		public object Value
		{
			get
			{
				return _Value;
			}
			set
			{
				_Value = value;
				if (OnChangedAttrs != null) OnChangedAttrs(new System.EventArgs());
			}
		}

        /// <summary>
        /// hodnota zaparametrizovan
        /// </summary>
        public bool ValueAsParameter { get; set; }

        /// <summary>
        /// Vyhledvat bez ohledu na pouit diakritick znaky.
        /// </summary>
        public bool AccentInsensitive { get; set; }
		

		/// <summary>
		/// konstruktor
		/// </summary>
		/// <param name="ConstraintConfig">konfigurace podmnky</param>
		/// <param name="Parent">navazujc seskupen</param>
		public WhereFilterValue(ConstraintDef ConstraintConfig, FilterBindOperator Parent)
		{
			this._ConstraintConfig = ConstraintConfig;
			this._Parent = Parent;
		}

		/// <summary>
		/// Порівняти у базу даних з конфігурацією обмежуючої умови
		/// </summary>
		/// <param name="WhereConstr">Конфігурація обмежуючої умови</param>
		/// <returns>Чи актуально така обмежуюча умова</returns>
		public bool CompareToWhereConstraint(WhereConstraint WhereConstr)
		{
			return (WhereConstr.Constraint.ToLower() == this.ConstraintConfig.Name.ToLower() &&
					 WhereConstr.Operator.ToLower() == this.Operator.ToLower()
					);
		}

		/// <summary>
		/// события при изменении резных полей из внешнего мира
		/// </summary>
		public event ChangeAttrs OnChangedAttrs;

		public delegate void ChangeAttrs(EventArgs Args);

		/// <summary>
		/// определить соответствует ли фильтр одному из доступных условий из базы данных
		/// </summary>
		/// <param name="availConstrs">все доступные условия, предустановленные в структуре данных</param>
		/// <returns>если правильный - да</returns>
        public virtual bool MatchesAvailConstraints(List<AvailableWhereConstraint> availConstrs)
		{
			return GetAvailConstraint(availConstrs) != null;
		}

		/// <summary>
		/// определить соотв условие из базы данных
		/// </summary>
		/// <param name="availConstrs">все доступные условия, предустановленные в структуре данных</param>
		/// <returns>если правильный - да</returns>
		public AvailableWhereConstraint GetAvailConstraint(List<AvailableWhereConstraint> availConstrs)
		{
			return GetAvailConstraint(availConstrs, this.ConstraintConfig);
		}

		protected static AvailableWhereConstraint GetAvailConstraint(List<AvailableWhereConstraint> availConstrs, ConstraintDef constraintConfig)
		{
			foreach (AvailableWhereConstraint availConstr in availConstrs)
				if (availConstr.Constraint.ToLower() == constraintConfig.Name.ToLower()) 
					return availConstr;

			return null;
		}

		/// <summary>
		/// представление фильтра в текстовом виде
		/// </summary>
		/// <returns>как будет представлен фильтр</returns>
		public virtual string ToText()
		{
			StringBuilder resText = new StringBuilder();
			resText.Append("(" + _ConstraintConfig.Name);
			resText.Append(" " + this.Operator + " ");
			resText.Append(Value + ")");
			return resText.ToString();
		}

		/// <summary>
		/// представление значения для sql
		/// </summary>
		/// <param name="Value">значение</param>
		/// <param name="Type">тип по которому будем конвертировать</param>
        /// <param name="asParameter">параметризован</param>
		/// <returns>конвертированное значение</returns>
		public static string ToSqlValue(object Value, string Type, bool asParameter)
		{
			String t = Type.ToLower();

            //если задали массив целых чисел
            if (Value is int[] && Type == "int" && !asParameter)
            {
                return String.Join(",", (int[])Value);
            }

			string myValue = string.Empty;
			if (Value != null)
				myValue = Value.ToString();

			//varchar, nvarchar, nchar, char, ntext, text
			if (t.IndexOf("varchar") > -1 || t.IndexOf("ntext") > -1)
			{
                if (!asParameter)
				    return "'"+myValue.Replace("'", "''")+"'";
                else
                    return myValue.Replace("'", "''");
			}
			else if (t == "double" || t == "float")
			{
				if (Value != null)
					return toSqlLiteral(myValue.Replace(",","."), asParameter);
				else
					return "NULL";
			}
			else if (Value != null)
			{
				if (Value is bool)
					return (bool)Value ? "1" : "0";
				else if (t == "bit")
				{
					if (myValue == "1" || myValue == "0")
						return myValue;
					else if (myValue.ToLower() == "true" || myValue.ToLower() == "ano" || myValue.ToLower() == "yes")
						return "1";
					else if (myValue.ToLower() == "false" || myValue.ToLower() == "ne" || myValue.ToLower() == "no")
						return "0";
					else
					{
						bool bValue;
						if (bool.TryParse(myValue, out bValue))
						{
							if (bValue) return "1"; else return "0";
						}
						else if (myValue == string.Empty)
							return "0";
						else
							return toSqlLiteral(myValue, asParameter);
					}
				}
				else if (Value is DateTime)
				{
					return StaticFunctions.DateTimeToSql((DateTime) Value);
				}
				else
				{
					if (t == "datetime" && !asParameter)
					{
						DateTime d;
						if (DateTime.TryParse(Value.ToString(), out d))
							return StaticFunctions.DateTimeToSql(d);
						else
							return toSqlLiteral(Value.ToString(), asParameter);
					}
					else
						return toSqlLiteral(Value.ToString(), asParameter);
				}
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// числовое значение остается как есть, остальное как строковый литерал sql
		/// </summary>
		/// <param name="text">значение</param>
		/// <param name="asParameter">параметризован</param>
		/// <returns>значение для sql</returns>
		private static string toSqlLiteral(string text, bool asParameter)
		{
			decimal number;
			if (text == null || text == string.Empty || text.ToUpper() == "NULL" ||
				decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				return text;

			if (asParameter)
				return text.Replace("'", "''");
			return "'" + text.Replace("'", "''") + "'";
		}

		/// <summary>
		/// представление в виде синтаксиса sql
		/// </summary>
		/// <param name="availConstrs">все доступные условия, предустановленные в структуре данных</param>
		/// <param name="useEncryption">использовать ли шифрование, если определы криптографические константы</param>
		/// <returns>как будет представлен фильтр</returns>
        public string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption)
        {
            return ToDynSql(availConstrs, useEncryption, true);
        }

		/// <summary>
		/// представление в виде синтаксиса sql
		/// </summary>
		/// <param name="availConstrs">все доступные условия, предустановленные в структуре данных</param>
		/// <param name="useEncryption">использовать ли шифрование, если определы криптографические константы</param>
        /// <param name="withFullText">добавить в выборку фрагментов полнотекстные условия - само условие всегда добавляется</param>
		/// <returns>как будет представлен фильтр</returns>
        public virtual string ToDynSql(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool withFullText)
        {
            AvailableWhereConstraint availConstr = GetAvailConstraint(availConstrs);
            if (availConstr == null) return string.Empty;

            if (availConstr.Reverse)
                return this.ToDynSqlReverse(availConstr, useEncryption);
            else
                return this.ToDynSql(availConstr, useEncryption, withFullText);
        }

		public string ToDynSqlJoin(List<AvailableWhereConstraint> availConstrs, bool useEncryption, bool rankNeeded, bool defLangNeeded, ref int resIndex, FulltextOptions options, string searchPhrase)
		{
			return string.Empty;
		}

		/// <summary>
		/// представление в виде синтаксиса sql
		/// </summary>
		/// <param name="availConstr">доступные условия, предустановленные в структуре данных</param>
		/// <param name="useEncryption">использовать ли шифрование, если определы криптографические константы</param>
        /// <param name="withFullText">добавить в выборку фрагментов полнотекстные условия - само условие всегда добавляется</param>
		/// <returns>как будет представлен фильтр</returns>
		protected virtual string ToDynSql(AvailableWhereConstraint availConstr, bool useEncryption, bool withFullText)
		{
			string resSqlExpression;
			bool decrypting = false;
            
			if (this.Operator != null && this.Operator.ToLower() == "contains")
				resSqlExpression = availConstr.GetFullTextExpression();
			else
				resSqlExpression = this.getSqlExpression(availConstr, useEncryption, out decrypting);

            //поиск по первым символам
			bool useFirstCharsCondition = false;
            if (decrypting)
				useFirstCharsCondition = getIsFirstCharsConditionsNeeded(availConstr);
          
			return this.ToDynSqlEx(availConstr, resSqlExpression, this.ConstraintConfig.ConstraintType, this.getSqlJoin(availConstr), availConstr.AsParameter, 
				decrypting, withFullText, useFirstCharsCondition, ConstraintConfig.IsTextConstraint());
		}

		protected virtual string getSqlJoin(AvailableWhereConstraint availConstr)
		{
            return availConstr.SqlJoin;
		}

		/// <summary>
		/// представление в виде синтаксиса sql
		/// </summary>
		/// <param name="availConstr">доступные условия, предустановленные в структуре данных</param>
		/// <param name="sqlExpression">выражение для where</param>
        /// <param name="constraintType">тип ограничения</param>
		/// <param name="sqlJoin">объединение к таблице с параметром</param>
		/// <param name="asParameter">если как параметр хранимой процедуры</param>
		/// <param name="decrypting">расшифрование?</param>
        /// <param name="withFullText">добавить в выборку фрагментов полнотекстные условия - само условие всегда добавляется</param>
		/// <param name="useFirstCharsCondition">использовать поиск по условию первых символов?</param>
		/// <param name="isTextConstraint">это текстовый параметр?</param>
		/// <returns>как будет представлен фильтр</returns>
        protected string ToDynSqlEx(AvailableWhereConstraint availConstr, string sqlExpression, string constraintType, string sqlJoin, bool asParameter,
			bool decrypting, bool withFullText, bool useFirstCharsCondition, bool isTextConstraint)
        {
            StringBuilder strBuilder = new StringBuilder();

            if (!asParameter || this.CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
                strBuilder.Append("(");

            if (this.Operator == null)
                this.CompareOperator = EnumCompareOperator.NOTDEFINED;

			FilterBindOperator  root = null;

            //рассчет сдвига индекса параметра - при множественном задании параметризованого условия
			int indexShift = 0;
            if (asParameter && availConstr.UseSQLExpression && availConstr.Constraint.ToUpper().StartsWith("PROPERTY") &&
				availConstr.SqlExpression.Contains("@" + availConstr.Constraint))
            {
                if (root == null) root = this.FindRoot();
                if (root.Parametres != null)
                   indexShift = root.Parametres.Count + 1;
            }

            //если нужно объединение - найдем обертку
            if (!string.IsNullOrEmpty(sqlJoin) && availConstr.AliasesToIndex != null)
            {
                root = this.FindRoot();
                if (root.WhereJoins == null)
                {
                    root.WhereJoins = new List<string>();
                    root.WhereJoinsTable = new Dictionary<string, int>();
                }

                //нужно чтобы избежать использования одностипных объединителей
                int count = 1;
                if (root.WhereJoinsTable.ContainsKey(availConstr.Constraint))
                {
                    count = root.WhereJoinsTable[availConstr.Constraint];
                    count++;
                    root.WhereJoinsTable[availConstr.Constraint] = count;
                }
                else
                    root.WhereJoinsTable.Add(availConstr.Constraint, 1);

                if (count > 1)
                {
                    foreach (string alias in availConstr.AliasesToIndex)
                    {
                        sqlJoin = WhereFilterValue.addIndexToAliasInJoin(sqlJoin, count, alias);
                        sqlExpression = WhereFilterValue.addIndexToAliasInExpression(sqlExpression, count, alias);
                    }
                }

                root.WhereJoins.Add(sqlJoin);
            }

            if (this.Operator.ToLower() == "contains")
            {
				//основное условие - попадает всегда если не было ошибки
                strBuilder.Append(" " + this.Operator + " ");
                strBuilder.Append("(");
                strBuilder.Append(sqlExpression);
                strBuilder.Append(",");
				strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                strBuilder.Append(",");
                strBuilder.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                strBuilder.Append(")");

				if (_CurrentLanguageTerm != EnumLanguageTerm.English)
				{
					strBuilder.Append(" OR");
					strBuilder.Append(" " + this.Operator + " ");
					strBuilder.Append("(");
					strBuilder.Append(sqlExpression);
					strBuilder.Append(",");
					strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
					strBuilder.Append(",");
                    strBuilder.AppendFormat(" LANGUAGE '{0}'", EnumLanguageTerm.English.ToString());
					strBuilder.Append(")");
				}
            }
            else if (this.Operator.ToLower() == "freetext")
            {
                strBuilder.Append(" " + this.Operator + " ");
                strBuilder.Append("(");
                strBuilder.Append(sqlExpression);
                strBuilder.Append(",");
				strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                strBuilder.Append(",");
                strBuilder.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                strBuilder.Append(")");
            }
            else
            {
                if (this.Operator.ToLower() == "is null" || this.Operator.ToLower() == "is not null" || this._Operator.ToLower() == string.Empty)
                {
                    if (this.CompareOperator == EnumCompareOperator.NOTDEFINED)
                    {
                        if (!String.IsNullOrEmpty(sqlExpression))
                            sqlExpression = sqlExpression.Replace("{0}", ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                    }

                    strBuilder.Append(sqlExpression);
                    strBuilder.Append(" " + this.Operator + " ");

                    if (this.CompareOperator == EnumCompareOperator.NOTDEFINEDWITHVALUE)
						strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                }
                else if (this.Operator.ToLower() == "&=")
                {
                    strBuilder.Append("(");
                    strBuilder.Append(sqlExpression);
                    strBuilder.Append(" & ");
					strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                    strBuilder.Append(" = ");
					strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                    strBuilder.Append(")");
                }
                else if (_CompareOperator == EnumCompareOperator.BETWEEN && (!availConstr.AsParameter || !availConstr.ValueDisabled))
                {
					strBuilder.Append(ToSqlValue(this.Value, constraintType, this.ValueAsParameter));
                    if (!String.IsNullOrEmpty(sqlExpression) && !sqlExpression.StartsWith("BETWEEN"))
                        strBuilder.Append(" BETWEEN ");
                    else
                        strBuilder.Append(" ");

                    strBuilder.Append(sqlExpression);
                }
                else if (this._CompareOperator == EnumCompareOperator.INRANGE)
                {
                    strBuilder.Append(getSqlRangeExpression(sqlExpression));
                }
                else
				{
					if (this.Operator.ToLower() == "exists")
					{
						strBuilder.Append(" EXISTS(");
						strBuilder.Append(sqlExpression);
						strBuilder.Append(")");
					}
					else
					{
						//Запрос на NTEXT
						if (this._ConstraintConfig is ConstraintDefEx)
						{
							ConstraintDefEx myConstraintConfig = this._ConstraintConfig as ConstraintDefEx;
							if (!string.IsNullOrEmpty(myConstraintConfig.FieldSQL))
							{
								sqlExpression = myConstraintConfig.FieldSQL;
							}
						}
						//Конец - Запрос на NTEXT

						//Поиск по шифрованному ntext - в этом случае обязательно преведение к нужному типу				
						if ((this.Operator == "=" || this.Operator == "<>") && constraintType.ToLower() == "ntext")
						{
							sqlExpression = "cast(" + sqlExpression + " as nvarchar(max))";
						}

						//Поиск по null
						if ((this.Operator == "=" || this.Operator == "<>") && isTextConstraint)
							if (this.Value == null || this.Value.ToString() == "")
								sqlExpression = "IsNull(" + sqlExpression + ", '')";

						if (asParameter && indexShift > 0)
						{
							string par = "@" + availConstr.Constraint;
							sqlExpression = sqlExpression.Replace(par, par + indexShift.ToString());
						}

						//Вставка со значением в параметре
						string stringValueSql = ToSqlValue(Value, constraintType, ValueAsParameter);
						if (availConstr.AsLocalParameter)
						{
							//Подстановка значения в локальный параметр
							string localParameterDeclaration = "@" + availConstr.Constraint;
							sqlExpression = sqlExpression.Replace(localParameterDeclaration, stringValueSql);
						}

						strBuilder.Append(sqlExpression);

						if (stringValueSql == "NULL" && this.Operator == "=")
							strBuilder.Append(" IS NULL ");
						else if (stringValueSql == "NULL" && this.Operator == "<>")
							strBuilder.Append(" IS NOT NULL ");
						else
						{
							if (!asParameter || !availConstr.OperatorDisabled)
								strBuilder.Append(" " + this.Operator + " ");

							if (!asParameter || !availConstr.ValueDisabled)
								strBuilder.Append(stringValueSql);
						}
						#region поиск по первым символам
						if (decrypting && availConstr != null)
						{
							if (useFirstCharsCondition)
							{
								appendFirstCharsConditionForEncrypted(availConstr, strBuilder);
							}
						}
						#endregion

					}
				}
            }

            if (!asParameter || this.CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
                strBuilder.Append(")");             

            //если нужно объединение
            if (!String.IsNullOrEmpty(sqlJoin))
            {
				if (root == null)
					root = this.FindRoot();
				if (root.WhereJoins == null)
				{
					root.WhereJoins = new System.Collections.Generic.List<string>();
					root.WhereJoinsTable = new Dictionary<string, int>();
				}

				if (!(this.CompareOperator == EnumCompareOperator.ISEQUAL && this.ConstraintConfig.ConstraintType == "bit" &&
					(((this.Value is int) && (int)this.Value == 1 || (this.Value is bool) && (bool)this.Value ||
							((this.Value is string) && (string)this.Value == "1") || ((this.Value is string) && this.Value.ToString().ToUpper() == "TRUE")) &&
					sqlJoin.ToUpper().StartsWith("INNER"))) && (this.ConstraintConfig.ConstraintType == "bit" && sqlJoin.ToUpper().StartsWith("INNER")) &&
					this.CompareOperator != EnumCompareOperator.NOTDEFINED)
				{
					//это особый случай, не нужно объединять
				}
				else if (sqlJoin.ToUpper().StartsWith("INNER") && this.IsInOrGroup())
				{
					//не нужно создавать outer join
				}
				else
				{
					if (this is AdvancedWhereFilterValue)
					{
						//не нужно создавать outer join
					}
					else if (availConstr == null || availConstr.AliasesToIndex != null)
					{
						//не нужно создавать outer join если условия - будут добавлены в ToDynSqlEx
					}
					else
					{
						if (!root.WhereJoinsTable.ContainsKey(availConstr.Constraint.ToUpper()))
						{
							root.WhereJoinsTable.Add(availConstr.Constraint.ToUpper(), 1);

							root.WhereJoins.Add(sqlJoin);
						}
					}
				}
			}

			#region AddValueToDefaultParameter

			if (availConstr != null && availConstr.AddValueToDefaultParameter.HasValue)
            {
                if (root == null) root = this.FindRoot();
                System.Data.SqlClient.SqlParameter defaultParam = root.DefaultParameter;
                if (defaultParam != null)
                {
                    int defaultParamInt = (int)defaultParam.Value;
                    defaultParam.Value = defaultParamInt + availConstr.AddValueToDefaultParameter.Value;
                }
            }

            #endregion AddValueToDefaultParameter

            #region addSqlParameters

            //если нужно вывести тело условия как параметр
            if (asParameter && availConstr != null)
            {

                if (root == null)
                    root = this.FindRoot();
                if (root.Parametres == null)
                    root.Parametres = new ArrayList();
                DictionaryEntry? foundParameter = root.FindParameter(availConstr.Constraint);

                DictionaryEntry newEntry = new DictionaryEntry();

                //когда нужно дополнить все параметры числом
				string paramConstraint = "@" + availConstr.Constraint;
				if (indexShift > 0)
					paramConstraint += indexShift.ToString();
				newEntry.Key = paramConstraint;

                //заменим на новый
                if (foundParameter != null)
                {
                    root.RemoveParameter(newEntry.Key.ToString());
                }

                if (!availConstr.UseSQLExpression)
                    newEntry.Value = strBuilder.ToString();
                else
                {
					string paramValueAsSql = ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter);
					newEntry.Value = paramValueAsSql;
                }

                root.Parametres.Add(newEntry);

                if (!availConstr.UseSQLExpression)
                    return string.Empty;
            }

            #endregion

            #region AddParameter
            if (availConstr != null && !string.IsNullOrEmpty(availConstr.AddParameter))
            {
                if (root == null)
                    root = this.FindRoot();
                if (root.Parametres == null)
                    root.Parametres = new ArrayList();
                DictionaryEntry? foundParameter = root.FindParameter(availConstr.AddParameter);

                //если еще нет впишем
                bool paramAdded = foundParameter != null;
                if (!paramAdded)
                {
                    DictionaryEntry addParam = new DictionaryEntry();
                    addParam.Key = "@" + availConstr.AddParameter;
                    addParam.Value = "NULL";
                    root.Parametres.Add(addParam);
                }
            }
            #endregion

            return strBuilder.ToString();
        }

		#region аналогичные таблицы для разных контрактов

		private static string addIndexToAliasInJoin(string sqlJoin, int joinIndex, string alias)
		{
			return addIndexToAliasInSql(sqlJoin, joinIndex, alias, false);
		}

		private static string addIndexToAliasInExpression(string sqlExpression, int joinIndex, string alias)
		{
			return addIndexToAliasInSql(sqlExpression, joinIndex, alias, true);
		}

		private static string addIndexToAliasInSql(string sql, int joinIndex, string alias, bool isExpression)
		{
			//добавим начиная с простейших случаев
			sql = sql.Replace("[" + alias + "]", "[" + alias + "_" + joinIndex.ToString() + "]");

			char[] prefix = new char[] { ' ', '(', '\r', '\n', '\t', '=' };
			char[] suffix = new char[] { ' ', '.', '\r', '\n', '\t', ')' };

			//завершаем остальными сочетанием окружений
			foreach (char pr in prefix)
			{
				foreach (char su in suffix)
				{
					sql = sql.Replace(pr.ToString() + alias + su.ToString(), pr.ToString() + alias + "_" + joinIndex.ToString() + su.ToString());
				}
			}

			//для выражений еще отдельно возможно особая разметка, когда alias в начале
			if (isExpression)
			{
				foreach (char su in suffix)
				{
					if (sql.StartsWith(alias + su.ToString()))
					{
						sql = alias + "_" + joinIndex.ToString() + su.ToString() + sql.Substring(alias.Length + 1);
					}
				}
			}

			return sql;
		}

		#endregion

		/// <summary>
		/// получить выражение для работы основного уловия из базы данных - непересекающихся условий
		/// </summary>
		/// <param name="availConstr">определение условия из базы данных</param>
        /// <param name="useEncryption">использовать ли шифрование</param>
		/// <param name="decrypting">расшифрование?</param>
		/// <returns>выражение для работы в синтаксисе .NET</returns>
		protected string getSqlExpression(AvailableWhereConstraint availConstr, bool useEncryption, out bool decrypting)
		{
			string sqlExpression = availConstr.SqlExpression;
            if (AccentInsensitive)
                sqlExpression += " collate Latin1_general_CI_AI ";
            
			decrypting = false;
			if (useEncryption && !String.IsNullOrEmpty(availConstr.SqlExpressionEncrypted))
			{
				sqlExpression = availConstr.SqlExpressionEncrypted;
				decrypting = true;
			}

			//пересекается ли с другими условиями - при неиспользовании join происходит некорректная выборка
			if (!String.IsNullOrEmpty(availConstr.SqlJoin) && !String.IsNullOrEmpty(availConstr.SqlExpressionWithJoin))
			{
				//не будем делать join выражение таблицы, если не нужно делать outer join
				if (!IsInOrGroup())
					sqlExpression = availConstr.SqlExpressionWithJoin;
			}

			return sqlExpression;
		}

		/// <summary>
		/// вставка фильтра для выборки первых 2 символов - если фильтр использовал шифрование 
		/// </summary>
		/// <param name="availConstr">конфигурацию добавляемого фильтра</param>
		/// <param name="strBuilder">фильтр в который добавляем</param>
		private void appendFirstCharsConditionForEncrypted(AvailableWhereConstraint availConstr, StringBuilder strBuilder)
		{
			WhereFilterValue tempItem = new WhereFilterValue(this.ConstraintConfig, this._Parent);
			tempItem.CompareOperator = this.CompareOperator;

			string firstChars = this.Value.ToString();

			bool foundChar = firstChars.EndsWith("%");
			if (foundChar) 
			{
				firstChars = firstChars.Substring(0, firstChars.Length-1);
			}

			if (firstChars.Length > 2)
			{
				firstChars = firstChars.Substring(0, 2);
			}
			else
			{
				if (foundChar) firstChars += "%";
			}
			
			tempItem.Value = firstChars;

			strBuilder.Append(" AND (");
			if (!string.IsNullOrEmpty(availConstr.IsEncryptedExpression))
				strBuilder.Append(availConstr.IsEncryptedExpression + " AND ");
			strBuilder.Append(tempItem.ToDynSql(availConstr, false, false));
			if (!string.IsNullOrEmpty(availConstr.IsEncryptedExpression))
				strBuilder.Append(" OR NOT(" + availConstr.IsEncryptedExpression + ")");
			strBuilder.Append(")");
		}

		/// <summary>
		/// проверка, что нужно добавить условия поиска если шифрованные данные
		/// </summary>
		/// <param name="availConstr">условие фильтра</param>
		/// <returns>добавить их?</returns>
		private bool getIsFirstCharsConditionsNeeded(AvailableWhereConstraint availConstr)
		{
			bool retValue = false;

			if (availConstr.EncryptedHasShortcut && this.Value != null)
			{
				//если задание конкретное
				if (this.Operator == "=")
				{
					retValue = true;
				}
				//по идее это самый распространенный случай - поиск по начальным символам
				else if (this.Operator == "LIKE")
				{
					string sValue = string.Empty;
					if (this.Value != null)
						sValue = this.Value.ToString();
					if (!string.IsNullOrEmpty(sValue) && !sValue.StartsWith("%") && sValue.EndsWith("%"))
					{
						retValue = true;
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// проверка, что фильтр находится в or-группе и есть еще компоненты кроме самого фильтра - нужно для inner join
		/// </summary>
		/// <returns>нужен ли наи inner join</returns>
		private bool IsInOrGroup()
		{
			FilterBindOperator parent = this.Parent;
			while (parent != null)
			{
				if (parent.EnumOperator == EnumBindOperator.OR)
				{
					if (parent.ChildItems.Count > 1)
						return true;
				}

				parent = parent.Parent;
			}
			return false;
		}

		#region Проверка и обработка значений в диапазоне

		/// <summary>
		/// разделение верхней и границы диапазона
		/// </summary>
		/// <param name="value">строка диапазона</param>
		/// <returns>верхняя и нижняя границы, если их можно построить</returns>
		private string[] splitBetweenValue(object value)
		{
			if (value == null) return null;

			string res = value.ToString();
			if (res.Contains(";")) return res.Split(';');
			int minusPos = res.Length > 0 ? res.IndexOf('-',1) : -1;//первый элемент может быть отрицательным - для временного диапазона 
			if (minusPos > 0) return new string[] { res.Substring(0, minusPos), res.Substring(minusPos + 1) };

			return new string[] { res };
		}

		/// <summary>
		/// приведение диапазона к sql типу
		/// </summary>
		/// <param name="value1">нижняя граница</param>
		/// <param name="value2">верхняя граница</param>
		/// <param name="constraintType">тип ограничения</param>
		/// <returns>строка диапазона для sql</returns>
		private string ToSqlBetweenValue(string value1, string value2, string constraintType)
		{
			string resValue = ToSqlValue(value1, constraintType, this.ValueAsParameter) + " AND " + ToSqlValue(value2, constraintType, this.ValueAsParameter);
			return resValue;
		}
   
		#endregion

		/// <summary>
		/// представление в виде обратного синтаксиса sql
		/// </summary>
		/// <param name="availConstr">доступные условия, предустановленные в структуре данных</param>
		/// <param name="useEncryption">использовать ли шифрование, если определы криптографические константы</param>
		/// <returns>как будет представлен фильтр</returns>
		private string ToDynSqlReverse(AvailableWhereConstraint availConstr, bool useEncryption)
		{
            string sqlExpression = availConstr.SqlExpression; //если нет то расшифровывание больше не работает
            if (useEncryption && !String.IsNullOrEmpty(availConstr.SqlExpressionEncrypted))
                sqlExpression = availConstr.SqlExpressionEncrypted;            

			StringBuilder strBuilder = new StringBuilder();

			if (!availConstr.AsParameter || this.CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
				strBuilder.Append("(");

            if (this.Operator == null)
                this.CompareOperator = EnumCompareOperator.NOTDEFINED;

            if (this.Operator.ToLower() == "contains")
            {
                strBuilder.Append(" " + this.Operator + " ");
                strBuilder.Append("(");
				strBuilder.Append(availConstr.GetFullTextExpression());
                strBuilder.Append(",");
				strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                strBuilder.Append(",");
                strBuilder.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                strBuilder.Append(")");

				if (_CurrentLanguageTerm != EnumLanguageTerm.English)
				{
					strBuilder.Append(" OR");
					strBuilder.Append(" " + this.Operator + " ");
					strBuilder.Append("(");
					strBuilder.Append(availConstr.GetFullTextExpression());
					strBuilder.Append(",");
					strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
					strBuilder.Append(",");
                    strBuilder.AppendFormat(" LANGUAGE '{0}'", EnumLanguageTerm.English.ToString());
					strBuilder.Append(")");
				}
            }
            else if (this.Operator.ToLower() == "freetext")
            {
                strBuilder.Append(" " + this.Operator + " ");
                strBuilder.Append("(");
				strBuilder.Append(availConstr.GetFullTextExpression());
                strBuilder.Append(",");
				strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
                strBuilder.Append(",");
                strBuilder.AppendFormat(" LANGUAGE '{0}'", _CurrentLanguageTerm.ToString());
                strBuilder.Append(")");
            }				
			else
			{
				if (this.Operator.ToLower() == "is null" || this.Operator.ToLower() == "is not null" || this._Operator.ToLower() == string.Empty)
				{
					strBuilder.Append(sqlExpression);

					strBuilder.Append(" " + this.Operator + " ");
					if (this.CompareOperator == EnumCompareOperator.NOTDEFINEDWITHVALUE)
						strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
				}
				else if (this.Operator.ToLower() == "&=")
				{
					strBuilder.Append("(");
					strBuilder.Append(sqlExpression);
					strBuilder.Append(" & ");
					strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
					strBuilder.Append(" = ");
					strBuilder.Append(ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter));
					strBuilder.Append(")");
				}
				else
				{
					if (this.Operator.ToLower() == "exists")
					{
						strBuilder.Append(" EXISTS(");
						strBuilder.Append(sqlExpression);
						strBuilder.Append(")");
					}
					else
					{
						//Запрос на NTEXT
						if (this._ConstraintConfig is ConstraintDefEx)
						{
							ConstraintDefEx myConstraintConfig = this._ConstraintConfig as ConstraintDefEx;
							if (!string.IsNullOrEmpty(myConstraintConfig.FieldSQL))
							{
								sqlExpression = myConstraintConfig.FieldSQL;
							}
						}
						//Конец - Запрос на NTEXT

						//Поиск по шифрованному ntext - в этом случае обязательно преведение к нужному типу				
						if ((this.Operator == "=" || this.Operator == "<>") && this.ConstraintConfig.ConstraintType.ToLower() == "ntext")
						{
							sqlExpression = "cast(" + sqlExpression + " as nvarchar(max))";
						}

						//Поиск по null
						if ((this.Operator == "=" || this.Operator == "<>") && this.ConstraintConfig.IsTextConstraint())
							if (this.Value == null || this.Value.ToString() == "")
								sqlExpression = "IsNull(" + sqlExpression + ", '')";

						//Вставка со значением в параметре
						string stringValueSql = ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter);
						if (stringValueSql == "NULL" && this.Operator == "=")
							strBuilder.Append(" IS NULL ");
						else if (stringValueSql == "NULL" && this.Operator == "<>")
							strBuilder.Append(" IS NOT NULL ");
						else if (this.Operator.ToUpper() == "BETWEEN")
						{
							strBuilder.Append(stringValueSql);
							if (!string.IsNullOrEmpty(sqlExpression) && !sqlExpression.ToLower().StartsWith("between"))
								strBuilder.Append(" " + this.Operator + " ");
							else
								strBuilder.Append(" ");
							strBuilder.Append(sqlExpression);
						}
						else if (Operator.ToUpper() == "INRANGE")
                        {
							string between = getSqlReverseRangeExpression(sqlExpression);
							strBuilder.Append(between);
                        }
						else
						{
							strBuilder.Append(stringValueSql);
							strBuilder.Append(" " + this.Operator + " ");
							strBuilder.Append(sqlExpression);
						}
					}
				}
			}

			if (!availConstr.AsParameter || this.CompareOperator != EnumCompareOperator.NOTDEFINEDWITHVALUE)
				strBuilder.Append(")");


			//если нужно вывести тело условия как параметр
			if (availConstr.AsParameter)
			{
				FilterBindOperator root = this.FindRoot();
				if (root.Parametres == null)
					root.Parametres = new ArrayList();
				
				DictionaryEntry newEntry = new DictionaryEntry();
				newEntry.Key = "@" + availConstr.Constraint;
				
				if (!availConstr.UseSQLExpression)
					newEntry.Value = strBuilder.ToString();
				else
				{
					string paramValueAsSql = ToSqlValue(this.Value, this.ConstraintConfig.ConstraintType, this.ValueAsParameter);
					newEntry.Value = paramValueAsSql;
				}

				root.Parametres.Add(newEntry);

				if (!availConstr.UseSQLExpression)
					return string.Empty;
			}
			return strBuilder.ToString();
		}

		/// <summary>
		/// строка диапазона для sql в обратном порядке
		/// </summary>
		/// <param name="sqlFieldExpression">выражение для доступа к проверяемому полю</param>
		/// <returns>как будет представлен диапазон</returns>
		private string getSqlReverseRangeExpression(string sqlFieldExpression)
		{
			string returnValue = string.Empty;

			string[] rangeString = splitBetweenValue(this.Value);
			if (rangeString == null) return returnValue;

			if (rangeString.Length == 2)
			{
				//обычное условие
				if (!string.IsNullOrEmpty(rangeString[0]) && !string.IsNullOrEmpty(rangeString[1]))
				{
					returnValue += this.ToSqlBetweenValue(rangeString[0], rangeString[1], this.ConstraintConfig.ConstraintType);
					returnValue += " BETWEEN ";
					returnValue += sqlFieldExpression;
					return returnValue;
				}
				else if (String.IsNullOrEmpty(rangeString[0]))
				{
					return ToSqlValue(rangeString[1], this.ConstraintConfig.ConstraintType, this.ValueAsParameter) + " <= " + sqlFieldExpression;
				}
				else if (String.IsNullOrEmpty(rangeString[1]))
				{
					return ToSqlValue(rangeString[0], this.ConstraintConfig.ConstraintType, this.ValueAsParameter) + " >= " + sqlFieldExpression;
				}
			}
			//точное совпадение - здесь в отличие от обычной ситуации используется обратное условие
			else if (rangeString.Length == 1)
			{
				return ToSqlValue(rangeString[0], this.ConstraintConfig.ConstraintType, this.ValueAsParameter) + " = " + sqlFieldExpression;
			}

			return string.Empty;
		}
	
		/// <summary>
		/// строка диапазона для sql
		/// </summary>
		/// <param name="sqlFieldExpression">выражение для доступа к проверяемому полю</param>
		/// <returns>как будет представлен диапазон</returns>
		private string getSqlRangeExpression(string sqlFieldExpression)
		{
			string returnValue = string.Empty;

			string[] rangeString = splitBetweenValue(this.Value);
			if (rangeString == null) return returnValue;

			if (rangeString.Length == 2)
			{
				//обычное условие
				if (!String.IsNullOrEmpty(rangeString[0]) && !String.IsNullOrEmpty(rangeString[1]))
				{
					returnValue += sqlFieldExpression;
					returnValue += " BETWEEN ";
					returnValue += this.ToSqlBetweenValue(rangeString[0], rangeString[1], this.ConstraintConfig.ConstraintType);				
					return returnValue;
				}
				else if (String.IsNullOrEmpty(rangeString[0]))
				{
					return sqlFieldExpression + " <= " + ToSqlValue(rangeString[1], this.ConstraintConfig.ConstraintType, this.ValueAsParameter);
				}
				else if (String.IsNullOrEmpty(rangeString[1]))
				{
					return sqlFieldExpression + " >= " + ToSqlValue(rangeString[0], this.ConstraintConfig.ConstraintType, this.ValueAsParameter);
				}
			}
			//точное совпадение
			else if (rangeString.Length == 1)
			{
				return sqlFieldExpression + " = " + ToSqlValue(rangeString[0], this.ConstraintConfig.ConstraintType, this.ValueAsParameter);
			}

			//код упст признаков не совпадает с структурой базы - либо сам фильтр неправильно сформирован
			return String.Empty;
		}

        internal bool IsConditionMatch()
        {
            if (!string.IsNullOrEmpty(((AvailableWhereConstraint)WhereConstraint).UsageCondition))
            {
                switch (((AvailableWhereConstraint)WhereConstraint).UsageCondition.ToUpper())
                {
                    case "NONZERO":
                    case "<>0":
                        if (this.Value == null) return false;
                        if (this.Value is int)
                        {
                            int value = (int)this.Value;
                            return (value != 0);
                        }
                        else if (this.Value is double)
                        {
                            double value = (double)this.Value;
                            return (value != 0.0);
                        }
                        else if (this.Value is string)
                        {
                            return (string)this.Value != "0";
                        }
                        else
                            return true;
                    default:
                        return true;
                }
            }
            else
                return true;
        } 
	}
}
