/*
 * Looks up an article number by barcode through the static
 * BpApplication.BPApplication.GetArtNrByBarcode and returns its result as a string. The barcode is
 * required; the connection is optional and defaults to an empty string.
 */
using System;
using WorkflowEngineNS.Functions;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class GetArtNrByBarcode : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return ("GetArtNrByBarcode"); }
        }


        public VarType ReturnType
        {
            get { return (VarType.String); }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "GetArtNrByBarcode(Barcodenummer)",
                                       "GetArtNrByBarcode(Barcodenummer, Verbindung)"
                        });
            }
        }


        public string Description
        {
            get { return ("Sucht den Artikel an Hand der Barcodenummer und gibt dessen Artiklenummer zurück. Gibt Leerstring zurück, falls Artikel nicht gefunden wird."); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0161); }
        }

        #endregion


        #region Konstruktoren

        public GetArtNrByBarcode()
        {
            // One or two arguments.
            SetMinMaxParameterCount(1, 2);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The barcode is turned into text with ToString. A value such as 00123 supplied as an
            // integer therefore arrives as "123".
            string bcodenr = Parameter[0].ToString();
            string bplConn = (Parameter.Length > 1) ? Parameter[1].ToString() : string.Empty;

            // The connection goes first and the barcode second, the reverse of the workflow
            // argument order.
            return BpApplication.BPApplication.GetArtNrByBarcode(bplConn, bcodenr);
        }

        #endregion
    }
}
