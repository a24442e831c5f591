/*
 * Exposes a workflow function that returns a random integer between a minimum and a maximum, both
 * inclusive. With a single argument, that argument sets the maximum and the minimum stays 0.
 */
using System;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public class Random : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "Random"; }
        }

        public VarType ReturnType
        {
            get { return VarType.Integer; }
        }

        public string[] Overloads
        {
            get { return new string[] {
                            "Random(Max)",
                            "Random(Min, Max)"}; }
        }

        public string Description
        {
            get { return "Gibt eine Zufallszahl zwischen Min und Max Wert zurück."; }
        }

        #region ValidDate

        public DateTime ValidDate
        {
            get { return dateV0152; }
        }

        #endregion ValidDate

        #endregion Properties

        #region Constructors

        public Random()
        {
            SetMinMaxParameterCount(1, 2);
        }

        #endregion Constructors

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Zugriff auf Parameters mit GetString, GetInteger, GetBoolean
            int Minimum = 0;
            int Maximum;
            // With one argument it is the maximum; with two, the first is the minimum and the
            // second the maximum.
            if (Parameter.Length == 1)
            {
                Maximum = GetInteger(Parameter[0]);
            }
            else
            {
                Minimum = GetInteger(Parameter[0]);
                Maximum = GetInteger(Parameter[1]);
            }
            var rnd = new System.Random();
            // Next excludes its upper bound, so adding 1 makes Maximum reachable. Random(6) draws
            // from 0 to 6, and Random(5, 5) always returns 5. Next throws when Minimum exceeds
            // Maximum + 1, as with Random(5, 3).
            return rnd.Next(Minimum, Maximum + 1);
        }

        #endregion Methods
    }
}
