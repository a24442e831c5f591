/*
 * Sends a file's bytes unchanged over a raw TCP connection to a network printer. Execute splits an
 * optional port from the printer address, checks that the file exists, reads it fully into memory,
 * writes it to the socket and closes the connection. Every failure inside is logged, reported to
 * the user through SendMessage and turned into false instead of an exception.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    using BraroTro;

    /// <summary>
    /// Class PrintDirect.
    /// </summary>
    public class PrintDirect : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "PrintDirect";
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

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "PrintDirect(Filename, PrinterIpAddress)"
                };
            }
        }

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Sendet ein File direkt an einen Drucker. PrinterIpAddress: IP Adresse des Druckers";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0170;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintDirect" /> class.
        /// </summary>
        public PrintDirect()
        {
            this.SetMinMaxParameterCount(2, 2);
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string filename = this.GetString(Parameter[0]);
            var printer = this.GetString(Parameter[1]);

            try
            {
                // Port 9100, the usual raw printing port, is used unless the address carries its
                // own. Example: printer01:9101 connects to printer01 on port 9101. A non-numeric
                // port makes Convert.ToInt32 throw inside the try, so the call returns false.
                int port = 9100;
                if (printer.Contains(":"))
                {
                    var info = printer.Split(':');
                    printer = info[0];
                    port = Convert.ToInt32(info[1]);
                }

                // A missing file is sent as an error message and returns false before any
                // connection is opened.
                if (!File.Exists(filename))
                {
                    base.SendMessage("File nicht vorhanden", 0, MessageTypeEnum.Error, Utility.EventIdEnum.DebugLogArchivePath);
                    return false;
                }
                // The whole file is read before connecting, so a read error is reported before the
                // printer is contacted.
                byte[] toPrint = File.ReadAllBytes(filename);

                using (var client = new TcpClient())
                {
                    client.Connect(printer, port);

                    using (BinaryWriter writer = new BinaryWriter(client.GetStream()))
                    {
                        // The bytes go out without any header or conversion, so the file must
                        // already be in a format the printer understands.
                        writer.Write(toPrint);
                        writer.Flush();
                        writer.Close();
                        client.Close();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // The log entry gets the full exception, while the message sent through
                // SendMessage repeats the text and adds only the exception message.
                var message = string.Format("Fehler beim Drucken: Filename={0} / Printer={1}", filename, printer);
                Utility.LogError(e, message);
                message += ": " + e.Message;
                SendMessage(message, 0, MessageTypeEnum.Error, Utility.EventIdEnum.DebugLogArchivePath);
                return false;
            }
        }
        #endregion
    }
}
