/*
 * Holds a named script value together with a coarse type tag. The caller either gives the tag or,
 * in the two-argument constructor, it is derived from the runtime type name of the value through
 * GetVarType. GetVarType maps both CLR type names and SQL-style column type names onto the VarType
 * categories. The parameterless and name-only constructors leave Value null with the tag Unknown.
 */
using System;
using System.Collections.Generic;

namespace WorkflowEngineNS
{
	public class Variable
	{
        public string Name { get; set; }
		public object Value {get; set;}
        public VarType VType { get; set; }

        /// <summary>
        /// Instanzkonstruktor.
        /// </summary>
		public Variable()
            : this(string.Empty, null, VarType.Unknown)
		{ }

        /// <summary>
        /// Instanzkonstruktor.
        /// </summary>
        /// <param name="Name"></param>
		public Variable(string Name)
            : this(Name, null, VarType.Unknown)
		{ }

        /// <summary>
        /// Instanzkonstruktor.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Value"></param>
		public Variable(string Name, object Value)
		{
            this.Name = Name;
			this.Value = Value;
            // Value must not be null here, because its runtime type is read. An int gives the name
            // Int32, which GetVarType maps to Integer.
            VType = GetVarType(Value.GetType().Name);
		}

        /// <summary>
        /// Instanzkonstruktor.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Value"></param>
        /// <param name="VType"></param>
        public Variable(string Name, object Value, VarType VType)
        { 
            this.Name = Name;
            this.Value = Value;
            this.VType = VType;
        }

        /// <summary>
        /// Statische Methode.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static VarType GetVarType(System.Type t)
        {
            // Only the short type name is used, without namespace or generic arguments, so a
            // List<string> arrives as List`1 and matches the array case below.
            return GetVarType(t.Name);
        }

        public static VarType GetVarType(string TypeName)
        {
            VarType rv;

            // Matching is case-insensitive, so a CLR name such as Int64 and a column type such as
            // bigint both lower-case to a listed key and give Integer.
            switch( TypeName.ToLower() )
            {

                case "string":
                    rv = VarType.String;
                    break;

                case "autoinc":
                case "word":
                case "integer":
                case "int":
                case "smallint":
                case "bigint":
                case "int32":
                case "int16":
                case "int64":
                    rv = VarType.Integer;
                    break;

                case "double":
                case "single":
                case "decimal":
                case "float":
                case "real":
                case "numeric":
                    rv = VarType.Decimal;
                    break;

                case "datetime":
                case "date":
                    rv = VarType.Date;
                    break;

                case "boolean":
                case "bool":
                case "bit":
                    rv = VarType.Boolean;
                    break;

                case "bild":
                    rv = VarType.Picture;
                    break;

                case "datatable":
                    rv = VarType.DataTable;
                    break;

                case "list`1":
                case "array":
                    rv = VarType.Array;
                    break;

                case "dictionary":
                    rv = VarType.Dictionary;
                    break;

                case "xmlelementlist":
                    rv = VarType.XmlElementList;
                    break;

                case "xmlelement":
                    rv = VarType.XmlElement;
                    break;

                // Any name not listed, for example Guid or TimeSpan, is treated as String rather
                // than Unknown.
                default:
                    rv = VarType.String;
                    break;
            }

            return rv;
        }
	}
}
