/*
 * Returns one login field, selected by a keyword, either from the default settings or from a named
 * connection's pipe-separated connection string. Both sources are brought into one four-element
 * array whose positions the switch then reads, so the two orders must agree. Each of these cases
 * yields an empty string: an unknown keyword, an unknown connection, a connection of another type,
 * and a connection string with fewer than four parts.
 */
using System;
using System.Linq;
using WorkflowData;
using WorkflowEngineNS.Functions;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class GetBueroPlusLoginInfo : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return ("GetBueroPlusLoginInfo"); }
        }


        public VarType ReturnType
        {
            get { return (VarType.String); }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "GetBueroPlusLoginInfo(\"Firma|Mandant|User|Passwort\")",
                                       "GetBueroPlusLoginInfo(\"Firma|Mandant|User|Passwort\", Verbindung)"
                        });
            }
        }


        public string Description
        {
            get { return ("Gibt die Büro+ Anmeldeinformationen zurück wie Firma, Mandant, Username und Passwort."); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0149); }
        }

        #endregion


        #region Konstruktoren

        public GetBueroPlusLoginInfo()
        {
            SetMinMaxParameterCount(1, 2);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Lowercased so the keyword match ignores case: "Firma", "FIRMA" and "firma" all
            // select the first entry.
            string para = Parameter[0].ToString().ToLower();
            string verbindung = string.Empty;

            // Also lowercased, so it can be compared with the lowercased connection names below.
            if (Parameter.Length > 1)
                verbindung = Parameter[1].ToString().ToLower();

            string[] paras;

            if (verbindung == string.Empty)
            {
                // Standard Verbindung
                paras = new string[4];
                // The order here is company, login, password, client, matching the indexes used in
                // the switch.
                paras[0] = Settings.BPCompanyName;
                paras[1] = Settings.BPLoginName;
                paras[2] = Settings.BPPassword;
                paras[3] = Settings.BPClientName;
            }
            else
            {
                ConnectionSetting conn = Settings.Connections.FirstOrDefault(x => (x.Name.ToLower().ToLower() == verbindung));

                if ((conn == null) || (conn.ConnectionType != ConnectionType.BueroPlus))
                    return (string.Empty);

                // A string "A|B|C|D" gives A for firma, B for user, C for password and D for
                // mandant. Any parts after the fourth are ignored.
                paras = conn.ConnectionString.Split(new char[] { '|' });

                if (paras.Length < 4)
                    return (string.Empty);
            }

            switch (para)
            {
                case "firma":
                    return (paras[0]);

                case "user":
                case "username":
                    return (paras[1]);

                case "passwort":
                case "password":
                    return (paras[2]);

                case "mandant":
                    return (paras[3]);

                default:
                    return (string.Empty);
            }
        }

        #endregion
    }
}
