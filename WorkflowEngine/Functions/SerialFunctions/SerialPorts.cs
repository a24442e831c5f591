/*
 * Exposes workflow functions that open, configure, write to, read from, query and close serial
 * ports named COM1, COM2 and so on. SerialPortBase keeps one SerialPort object per port name in a
 * static dictionary shared by every derived function. A port opened by SerialPortOpen is therefore
 * the same object later used by SerialPortWrite, SerialPortRead, SerialPortBytesInBuffer,
 * SerialPortIsOpen and SerialPortClose. Each derived class only checks its argument count,
 * converts the arguments and calls one internal base method. For a port that was never opened or
 * is closed, the other operations report false, 0 or an empty string.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace WorkflowEngineNS.Functions.SerialFunctions
{
    /// <summary>
    /// Basisklasse für Serielle Ports Funktionen
    /// </summary>
    public class SerialPortBase : BaseFunction
    {
        #region private Variables

        /// <summary>
        /// An entry is added the first time PortOpen sees a name and is never removed. PortClose
        /// only closes the port, so a later PortOpen reuses the same object and applies the new
        /// settings. Because the field is static, all function instances share it.
        /// </summary>
        private static Dictionary<string, SerialPort> _serialPorts = new Dictionary<string, SerialPort>();

        #endregion private Variables

        #region internal Functions

        /// <summary>
        /// Öffnet den Seriellen Port
        /// </summary>
        /// <param name="portNo"></param>
        /// <param name="baud"></param>
        /// <param name="parity"></param>
        /// <param name="dataBits"></param>
        /// <param name="stopBits"></param>
        /// <param name="dtrEnable"></param>
        /// <param name="handshake"></param>
        /// <param name="discardNull"></param>
        /// <param name="rtsEnable"></param>
        /// <param name="bufferSize"></param>
        /// <returns></returns>
        internal bool PortOpen(int portNo, int baud, string parity, int dataBits, string stopBits, bool dtrEnable, string handshake, bool discardNull, bool rtsEnable, int bufferSize)
        {
            //Bestimme Port
            string PortName = GetPortName(portNo);

            //Prüfe ob Port schon verwendet wird
            SerialPort Port;
            if (!_serialPorts.ContainsKey(PortName))
            {
                Port = new SerialPort(PortName);
                _serialPorts.Add(PortName, Port);
            }
            else
            {
                Port = _serialPorts[PortName];
            }

            //Ist der Port grad offen?
            if (Port.IsOpen)
            {
                //Ja, dann ist es besser wir lassen alles so wie es vorher war
                return false;
            }

            //Port konfigurieren
            Port.BaudRate = baud;
            // An already open port has returned false above without being touched, so its earlier
            // settings stay in force. Only a new or closed port is configured here, with the
            // parity and stop-bit texts translated by the mapping helpers.
            Port.Parity = GetParity(parity);
            Port.DataBits = dataBits;
            Port.StopBits = GetStopBits(stopBits);
            Port.DtrEnable = dtrEnable;
            Port.Handshake = GetHandshake(handshake);
            //Mono implementiert DiscardNull und ReceivedBytesThreshold nicht (NotImplementedException)
            bool mono = Utility.IsMono;
            // On Mono, DiscardNull is only assigned when true is requested, so the default false
            // never reaches the property there. On other runtimes it is always assigned.
            if (!mono || discardNull)
            {
                Port.DiscardNull = discardNull;
            }
            Port.RtsEnable = rtsEnable;
            // A size of 0 or less keeps the port's existing buffer sizes. SerialPortOpen passes
            // 4096 when no size is given, which sets both the read and write buffers to that size.
            if (bufferSize > 0)
            {
                Port.ReadBufferSize = bufferSize;
                Port.WriteBufferSize = bufferSize;
            }

            if (!mono)
            {
                Port.ReceivedBytesThreshold = 1;
            }

            // Only Open is guarded, so an exception from one of the property assignments above is
            // not caught here and reaches the caller. An Open failure, for instance a port already
            // held by another process, is logged, reported as an error message and turned into
            // false.
            try
            {
                Port.Open();
            }
            catch (Exception ex)
            {
                string Msg = string.Format("Fehler beim Öffnen von {0}: {1}", PortName, ex.Message);
                BraroTro.Utility.LogError(ex, Msg, Utility.EventIdEnum.Serial);
                SendMessage(Msg, 0, MessageTypeEnum.Error, Utility.EventIdEnum.Serial);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Schliesst den Seriellen Port
        /// </summary>
        /// <param name="portNo"></param>
        /// <returns></returns>
        internal bool PortClose(int portNo)
        {
            //Bestimme Port
            string PortName = GetPortName(portNo);

            // An unknown port name and an already closed port both fall through to false, so true
            // means this call actually closed the port. The SerialPort object stays in the
            // dictionary after closing.
            if (_serialPorts.ContainsKey(PortName))
            {
                SerialPort Port;

                //Schliesse Port falls offen
                try
                {
                    Port = _serialPorts[PortName];
                    if (Port.IsOpen)
                    {
                        Port.Close();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    string Msg = string.Format("Fehler beim Schliessen von {0}: {1}", PortName, ex.Message);
                    BraroTro.Utility.LogError(ex, Msg, Utility.EventIdEnum.Serial);
                    SendMessage(Msg, 0, MessageTypeEnum.Error, Utility.EventIdEnum.Serial);
                }
            }

            return false;
        }

        /// <summary>
        /// Prüft ob ein Serieller Port offen ist
        /// </summary>
        /// <param name="portNo"></param>
        /// <returns></returns>
        internal bool IsOpen(int portNo)
        {
            //Bestimme Port
            string PortName = GetPortName(portNo);

            // ContainsKey is tested first, so a port name that was never opened yields false
            // instead of a KeyNotFoundException.
            return _serialPorts.ContainsKey(PortName) && _serialPorts[PortName].IsOpen;
        }

        /// <summary>
        /// Schreibt Daten auf einen Seriellen Port
        /// </summary>
        /// <param name="portNo"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal bool Write(int portNo, string data)
        {
            //Bestimme Port
            string PortName = GetPortName(portNo);

            // Returns true only when the port is known, open and the write completes. A closed or
            // unknown port returns false without any message, while an exception during writing is
            // logged and also yields false.
            if (_serialPorts.ContainsKey(PortName))
            {
                SerialPort Port;

                //Sende Daten falls Port offen
                try
                {
                    Port = _serialPorts[PortName];
                    if (Port.IsOpen)
                    {
                        // Write(string) encodes the text with the port's Encoding, which stays at
                        // the SerialPort default here.
                        Port.Write(data);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    string Msg = string.Format("Fehler beim Senden von Daten auf {0}: {1}", PortName, ex.Message);
                    BraroTro.Utility.LogError(ex, Msg, Utility.EventIdEnum.Serial);
                    SendMessage(Msg, 0, MessageTypeEnum.Error, Utility.EventIdEnum.Serial);
                }
            }

            return false;
        }

        /// <summary>
        /// Liest die Daten im Empfangs-Buffer
        /// </summary>
        /// <param name="portNo"></param>
        /// <returns></returns>
        internal string ReadData(int portNo)
        {
            //Bestimme Port
            string PortName = GetPortName(portNo);

            // No IsOpen check is made before reading. On a closed port ReadExisting throws, and
            // the exception is caught, logged and reported before an empty string is returned. An
            // unknown port name returns the empty string silently. ReadExisting consumes what it
            // returns, so a second call sees only data that arrived since.
            if (_serialPorts.ContainsKey(PortName))
            {
                SerialPort Port;

                //Lese vorhandene Daten
                try
                {
                    Port = _serialPorts[PortName];
                    return Port.ReadExisting();
                }
                catch (Exception ex)
                {
                    string Msg = string.Format("Fehler beim Lesen von Daten auf {0}: {1}", PortName, ex.Message);
                    BraroTro.Utility.LogError(ex, Msg, Utility.EventIdEnum.Serial);
                    SendMessage(Msg, 0, MessageTypeEnum.Error, Utility.EventIdEnum.Serial);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gibt die Anzahl Bytes im Empfangsbuffer zurück
        /// </summary>
        /// <param name="portNo"></param>
        /// <returns></returns>
        internal int GetBytesInBuffer(int portNo)
        {
            //Bestimme Port
            string PortName = GetPortName(portNo);

            // Unknown and closed ports both give 0, so a caller cannot tell them apart from an
            // open port with an empty buffer. An exception from BytesToRead is logged and also
            // gives 0.
            if (_serialPorts.ContainsKey(PortName))
            {
                SerialPort Port;

                //Bestimme Anzahl Bytes falls Port offen
                try
                {
                    Port = _serialPorts[PortName];
                    return Port.IsOpen ? Port.BytesToRead : 0;
                }
                catch (Exception ex)
                {
                    string Msg = string.Format("Fehler auf {0}: {1}", PortName, ex.Message);
                    BraroTro.Utility.LogError(ex, Msg, Utility.EventIdEnum.Serial);
                    SendMessage(Msg, 0, MessageTypeEnum.Error, Utility.EventIdEnum.Serial);
                }
            }

            return 0;
        }

        #endregion internal Functions

        #region private Functions

        /// <summary>
        /// ermittelt die Handshake-Methode
        /// </summary>
        /// <param name="handshake"></param>
        /// <returns></returns>
        private Handshake GetHandshake(string handshake)
        {
            // Matching is case-insensitive after ToUpper, so rts and XonXoff are recognised. Any
            // other text, including the N default supplied by SerialPortOpen, selects no
            // handshake.
            switch (handshake.ToUpper())
            {
                case "RTS":
                    return Handshake.RequestToSend;

                case "RTSXONXOFF":
                    return Handshake.RequestToSendXOnXOff;

                case "XONXOFF":
                    return Handshake.XOnXOff;

                default:
                    return Handshake.None;
            }
        }

        /// <summary>
        /// ermittelt die Stop Bits
        /// </summary>
        /// <param name="stopBits"></param>
        /// <returns></returns>
        private StopBits GetStopBits(string stopBits)
        {
            //None, One, OnePointFive und Two

            switch (stopBits)
            {
                // Only the exact texts 0, 1, 1.5 and 2 are recognised. Any other text, such as 1,5
                // or a value with a leading space, maps to StopBits.None just as 0 does.
                case "0":
                    return StopBits.None;

                case "1":
                    return StopBits.One;

                case "1.5":
                    return StopBits.OnePointFive;

                case "2":
                    return StopBits.Two;

                default:
                    return StopBits.None;
            }
        }

        /// <summary>
        /// ermittelt die Parity
        /// </summary>
        /// <param name="parity"></param>
        /// <returns></returns>
        private Parity GetParity(string parity)
        {
            // Parity letters are compared case-sensitively, so E selects even parity but e falls
            // to the default, as does any unrecognised text.
            switch (parity)
            {
                case "N":
                    return Parity.None;

                case "E":
                    return Parity.Even;

                case "M":
                    return Parity.Mark;

                case "O":
                    return Parity.Odd;

                case "S":
                    return Parity.Space;

                default:
                    return Parity.None;
            }
        }

        /// <summary>
        /// Bestimmt den Port für den übergebenen PortNo
        /// </summary>
        /// <param name="portNo"></param>
        /// <returns></returns>
        private string GetPortName(int portNo)
        {
            //Bestimme Port nach Windows-Namenskonvention COM1, CO2, etc
            string PortName = string.Format("COM{0}", portNo);
            // No range check is made. Port number 3 becomes COM3, while 0 or a negative number
            // produces names such as COM0 or COM-1, which are also used as dictionary keys.
            return PortName;
        }

        #endregion private Functions
    }

    /// <summary>
    /// Gibt die Anzahl Bytes im Empfangsbuffer zurück
    /// </summary>
    public class SerialPortBytesInBuffer : SerialPortBase, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "SerialPortBytesInBuffer"; }
        }

        public VarType ReturnType
        {
            get { return VarType.Integer; }
        }

        public string[] Overloads
        {
            get { return new string[] { "SerialPortBytesInBuffer(PortNo)" }; }
        }

        public string Description
        {
            get { return "Gibt die Anzahl Bytes im Empfangsbuffer zurück."; }
        }

        public DateTime ValidDate
        {
            get { return dateV0167; }
        }

        #endregion Properties

        #region Constructors

        public SerialPortBytesInBuffer()
        {
            SetMinMaxParameterCount(1, 1);
        }

        #endregion Constructors

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Zugriff auf Parameter mit GetString, GetInteger, GetBoolean
            int portNo = GetInteger(Parameter[0]);

            // Yields 0 for an unknown or closed port as well as for an empty buffer.
            return GetBytesInBuffer(portNo);
        }

        #endregion Methods
    }

    /// <summary>
    /// Schliesst einen Seriellen Port
    /// </summary>
    public class SerialPortClose : SerialPortBase, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "SerialPortClose"; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public string[] Overloads
        {
            get { return new string[] { "SerialPortClose(PortNo)" }; }
        }

        public string Description
        {
            get { return "Schliesst einen Seriellen Port"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0167; }
        }

        #endregion Properties

        #region Constructors

        public SerialPortClose()
        {
            SetMinMaxParameterCount(1, 1);
        }

        #endregion Constructors

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Zugriff auf Parameter mit GetString, GetInteger, GetBoolean
            int portNo = GetInteger(Parameter[0]);

            // True only if the port was open and this call closed it; closing a second time
            // returns false.
            return PortClose(portNo);
        }

        #endregion Methods
    }

    /// <summary>
    /// Prüft ob ein Serieller Port offen ist
    /// </summary>
    public class SerialPortIsOpen : SerialPortBase, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "SerialPortIsOpen"; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public string[] Overloads
        {
            get { return new string[] { "SerialPortIsOpen(PortNo)" }; }
        }

        public string Description
        {
            get { return "Prüft ob ein Serieller Port offen ist"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0167; }
        }

        #endregion Properties

        #region Constructors

        public SerialPortIsOpen()
        {
            SetMinMaxParameterCount(1, 1);
        }

        #endregion Constructors

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Zugriff auf Parameter mit GetString, GetInteger, GetBoolean
            int portNo = GetInteger(Parameter[0]);

            // Only reads state; it neither opens the port nor adds a dictionary entry.
            return IsOpen(portNo);
        }

        #endregion Methods
    }

    /// <summary>
    /// Öffnet einen Seriellen Port
    /// </summary>
    public class SerialPortOpen : SerialPortBase, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "SerialPortOpen"; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public string[] Overloads
        {
            get { return new string[] { "SerialPortOpen(PortNo, BaudRate, Parity, DataBits, StopBits)", "SerialPortOpen(PortNo, BaudRate, Parity, DataBits, StopBits, DtrEnable, Handshake, DiscardNull, RtsEnable, BufferSizeBytes)" }; }
        }

        public string Description
        {
            get { return "Öffnet einen Seriellen Port"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0167; }
        }

        #endregion Properties

        #region Constructors

        public SerialPortOpen()
        {
            // Five to ten arguments are accepted, and each of the last five is optional. An empty
            // value in one of those positions is handed to the converter rather than replaced by
            // the default.
            SetMinMaxParameterCount(5, 10);
        }

        #endregion Constructors

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Zugriff auf Parameter mit GetString, GetInteger, GetBoolean
            int portNo = GetInteger(Parameter[0]);
            int baud = GetInteger(Parameter[1]);
            string parity = GetString(Parameter[2]);
            int dataBits = GetInteger(Parameter[3]);
            string stopBits = GetString(Parameter[4]);

            // Defaults are DTR off, handshake N (which GetHandshake maps to none), DiscardNull
            // off, RTS off and 4096-byte buffers. With seven arguments, for example, DTR and
            // handshake come from the caller and the last three use these defaults.
            bool dtrEnable = Parameter.Length > 5 ? GetBoolean(Parameter[5]) : false;
            string handshake = Parameter.Length > 6 ? GetString(Parameter[6]) : "N";
            bool discardNull = Parameter.Length > 7 ? GetBoolean(Parameter[7]) : false;
            bool rtsEnable = Parameter.Length > 8 ? GetBoolean(Parameter[8]) : false;
            int bufferSize = Parameter.Length > 9 ? GetInteger(Parameter[9]) : 4096;

            // False means either that Open failed or that the port was already open, in which case
            // its earlier settings are kept.
            return PortOpen(portNo, baud, parity, dataBits, stopBits, dtrEnable, handshake, discardNull, rtsEnable, bufferSize);
        }

        #endregion Methods
    }

    /// <summary>
    /// Liest Daten aus dem Buffer eines Seriellen Ports
    /// </summary>
    public class SerialPortRead : SerialPortBase, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "SerialPortRead"; }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }

        public string[] Overloads
        {
            get { return new string[] { "SerialPortRead(PortNo)" }; }
        }

        public string Description
        {
            get { return "Liest Daten aus dem Buffer eines Seriellen Ports"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0167; }
        }

        #endregion Properties

        #region Constructors

        public SerialPortRead()
        {
            SetMinMaxParameterCount(1, 1);
        }

        #endregion Constructors

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Zugriff auf Parameter mit GetString, GetInteger, GetBoolean
            int portNo = GetInteger(Parameter[0]);

            // Returns all text currently buffered and consumes it. An empty string can mean either
            // no data or an error.
            return ReadData(portNo);
        }

        #endregion Methods
    }

    /// <summary>
    /// Schreibt Daten auf einen Seriellen Ports
    /// </summary>
    public class SerialPortWrite : SerialPortBase, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "SerialPortWrite"; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public string[] Overloads
        {
            get { return new string[] { "SerialPortWrite(PortNo, Data)" }; }
        }

        public string Description
        {
            get { return "Schreibt Daten auf einen Seriellen Ports"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0167; }
        }

        #endregion Properties

        #region Constructors

        public SerialPortWrite()
        {
            SetMinMaxParameterCount(2, 2);
        }

        #endregion Constructors

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Zugriff auf Parameter mit GetString, GetInteger, GetBoolean
            int portNo = GetInteger(Parameter[0]);
            string data = GetString(Parameter[1]);

            // False covers an unknown port, a closed port and a failed write; only the failed
            // write is logged.
            return Write(portNo, data);
        }

        #endregion Methods
    }
}
