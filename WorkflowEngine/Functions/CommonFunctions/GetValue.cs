/*
 * Provides the GetValue script functions, which replace a missing value with a default and convert
 * the result to a fixed type. The abstract GetValueBase holds the shared description, the
 * two-parameter registration and ExecuteBase, which picks either the value or the default and
 * reports its VarType. Each subclass calls ExecuteBase and then converts the result with
 * ScriptMachine.ConvertValue to its own type. The Boolean, DateTime, Decimal and Integer variants
 * also treat an empty string as missing and fall back to the default when the conversion throws;
 * GetValueString does neither.
 */
namespace WorkflowEngineNS.Functions.CommonFunctions
{
    using System;

    using BraroTro;
    using WorkflowData;

    /// <summary>
    /// Class GetValueBase.
    /// </summary>
    public abstract class GetValueBase : BaseFunction
    {
        #region Properties

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Prüft, ob ein Wert NULL ist und gibt den Default Wert zurück, falls dem so ist";
            }
        }

        /// <summary>
        /// Subclasses do not declare their own ValidDate, so every GetValue function reports this
        /// same minimum date.
        /// </summary>
        public DateTime ValidDate
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GetValueBase" /> class.
        /// </summary>
        public GetValueBase()
        {
            // Only the two-parameter form is registered: the value and its default.
            // CheckParameterCount in ExecuteBase checks this on every call.
            this.AddPossibleParameterCount(2);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the base.
        /// </summary>
        /// <param name="Parameter">   The parameter.</param>
        /// <param name="ValueType">   Type of the value.</param>
        /// <returns>System.Object.</returns>
        protected object ExecuteBase(object[] Parameter, out VarType ValueType)
        {
            this.CheckParameterCount(Parameter);
            object value;

            // Both null and DBNull.Value count as missing, so values read from database rows fall
            // back too. Example: (DBNull.Value, 5) gives 5, while (0, 5) keeps 0, because zero is
            // a real value.
            if ((Parameter[0] == null) || (Parameter[0] == DBNull.Value))
            {
                value = Parameter[1];
            }
            else
            {
                value = Parameter[0];
            }

            // GetType is called on the chosen value, so the default must not be null when the
            // value is missing. The out VarType tells the caller which type ConvertValue starts
            // from.
            ValueType = Variable.GetVarType(value.GetType());

            return value;
        }
        #endregion
    }

    /// <summary>
    /// Class GetValueBoolean.
    /// </summary>
    public class GetValueBoolean : GetValueBase, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "GetValueBoolean";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetValueBoolean(Wert, Defaultwert)"
                };
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.Boolean;
            }
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            VarType valType;
            object value = this.ExecuteBase(Parameter, out valType);

            // An empty string also counts as missing here. It is replaced by the default, and the
            // VarType is read again so the conversion starts from the default's type. Example:
            // GetValueBoolean("", true) converts true, not the empty text.
            if (valType == VarType.String && (string)value == string.Empty)
            {
                value = Parameter[1];
                valType = Variable.GetVarType(value.GetType());
            }

            try
            {
                // ConvertValue changes value and valType by reference, so the converted value is
                // what gets returned.
                ScriptMachine.ConvertValue(ref value, ref valType, VarType.Boolean);

                return value;
            }
            catch (Exception exp)
            {
                Utility.LogError(exp, string.Format("Error in GetValueBoolean: value={0}, valueType={1}", value, valType));
                // After a failed conversion the default is returned as it was passed in, without
                // conversion, so its type can differ from the declared Boolean return type.
                return Parameter[1];
            }
        }
        #endregion
    }

    /// <summary>
    /// Class GetValueDateTime.
    /// </summary>
    public class GetValueDateTime : GetValueBase, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "GetValueDateTime";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetValueDateTime(Wert, Defaultwert)"
                };
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.Date;
            }
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            VarType valType;
            object value = this.ExecuteBase(Parameter, out valType);

            // Same empty-string rule as GetValueBoolean: "" is replaced by the default before
            // conversion.
            if (valType == VarType.String && (string)value == string.Empty)
            {
                value = Parameter[1];
                valType = Variable.GetVarType(value.GetType());
            }

            try
            {
                ScriptMachine.ConvertValue(ref value, ref valType, VarType.Date);

                return value;
            }
            catch (Exception exp)
            {
                Utility.LogError(exp, string.Format("Error in GetValueDateTime: value={0}, valueType={1}", value, valType));
                value = Parameter[1];
                valType = Variable.GetVarType(value.GetType());
                // Unlike the other variants, this catch converts the default to a date as well. If
                // that conversion also throws, the exception leaves Execute after the first error
                // has already been logged.
                ScriptMachine.ConvertValue(ref value, ref valType, VarType.Date);
                return value;
            }
        }
        #endregion
    }


    /// <summary>
    /// Class GetValueDecimal.
    /// </summary>
    public class GetValueDecimal : GetValueBase, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "GetValueDecimal";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetValueDecimal(Wert, Defaultwert)"
                };
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.Decimal;
            }
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            VarType valType;
            object value = this.ExecuteBase(Parameter, out valType);

            // Empty text is treated like a missing value, so GetValueDecimal("", 0) converts the
            // default instead of failing on the empty string.
            if (valType == VarType.String && (string)value == string.Empty)
            {
                value = Parameter[1];
                valType = Variable.GetVarType(value.GetType());
            }

            try
            {
                ScriptMachine.ConvertValue(ref value, ref valType, VarType.Decimal);

                return value;
            }
            catch (Exception exp)
            {
                Utility.LogError(exp, string.Format("Error in GetValueDecimal: value={0}, valueType={1}", value, valType));
                // The default is returned unconverted when the value cannot be converted, so a
                // non-decimal default comes back as its own type.
                return Parameter[1];
            }
        }
        #endregion
    }

    /// <summary>
    /// Class GetValueInteger.
    /// </summary>
    public class GetValueInteger : GetValueBase, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "GetValueInteger";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetValueInteger(Wert, Defaultwert)"
                };
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.Integer;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Führt die Funktion aus.
        /// </summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            VarType valType;
            object value = this.ExecuteBase(Parameter, out valType);

            // Empty text falls back to the default here too, and its VarType is read again.
            if (valType == VarType.String && (string)value == string.Empty)
            {
                value = Parameter[1];
                valType = Variable.GetVarType(value.GetType());
            }

            try
            {
                ScriptMachine.ConvertValue(ref value, ref valType, VarType.Integer);

                return value;
            }
            catch (Exception exp)
            {
                Utility.LogError(exp, string.Format("Error in GetValueInteger: value={0}, valueType={1}", value, valType));
                // As in the Decimal variant, the raw default is the fallback after a logged
                // conversion error.
                return Parameter[1];
            }
        }
        #endregion
    }



    /// <summary>
    /// Class GetValueString.
    /// </summary>
    public class GetValueString : GetValueBase, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "GetValueString";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetValueString(Wert, Defaultwert)"
                };
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.String;
            }
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            VarType valType;
            object value = this.ExecuteBase(Parameter, out valType);
            // There is no empty-string check and no catch here. An empty string stays a valid
            // result, and a failing conversion propagates to the caller.
            ScriptMachine.ConvertValue(ref value, ref valType, VarType.String);
            return value;
        }

        #endregion
    }
}
