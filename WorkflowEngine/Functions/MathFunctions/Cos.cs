/*
 * Exposes a one-argument workflow function that returns the cosine of an angle given in degrees,
 * as a decimal.
 */
using System;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public class Cos : BaseFunction, IWorkflowFunction
    {
        #region Public Properties

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string FunctionName
        {
            get { return "Cos"; }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public VarType ReturnType
        {
            get { return VarType.Decimal; }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string[] Overloads
        {
            get { return new string[] { "Cos(Winkel)" }; }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string Description
        {
            get { return "Berechnet den Cosinus"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0161; }
        }

        #endregion

        #region Public Constructors

        public Cos()
        {
            // Mindest und Maximale Anzahl Parameter definieren
            SetMinMaxParameterCount(1, 1);
        }

        #endregion

        #region Public Methods

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Zugriff auf Parameters mit GetString, GetInteger, GetBoolean
            Double Wert = (double)GetDecimal(Parameter[0]);

            // The angle is converted from degrees to radians before Math.Cos. For example, Cos(60)
            // computes the cosine of π/3, which is about 0.5. Cos(90) gives a value very close to,
            // but not exactly, 0, because π is not exact in double precision. The double result is
            // then cast to decimal.
            return (decimal)Math.Cos(Math.PI * Wert / 180);
        }

        #endregion
    }
}
