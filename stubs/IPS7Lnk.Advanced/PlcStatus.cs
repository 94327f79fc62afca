// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
using System;
using System.Globalization;

namespace IPS7Lnk.Advanced
{
    public enum PlcStatusCode
    {
        NoError = 0,
        NoData,
        Timeout,
        SocketError,
        TypeNotSupported,
        PcBufferSize,
        AlreadyOpened,
        BadDataType,
        PcS7DataTypeBadRelation,
        BadDataCount,
        DemoOver,
    }

    /// <summary>The outcome of the last access to a value or type.</summary>
    public sealed class PlcStatus
    {
        public PlcStatus()
            : this(PlcStatusCode.NoError, 0)
        {
        }

        public PlcStatus(PlcStatusCode code, int socketCode)
        {
            this.Code = code;
            this.SocketCode = socketCode;
        }

        public PlcStatusCode Code { get; private set; }

        public int SocketCode { get; private set; }

        public string Text
        {
            get { return GetText(this.Code, this.SocketCode); }
        }

        public static string GetText(PlcStatusCode code, int socketCode)
        {
            string text;
            switch (code)
            {
                case PlcStatusCode.NoError: text = "No error."; break;
                case PlcStatusCode.NoData: text = "No data."; break;
                case PlcStatusCode.Timeout: text = "The operation timed out."; break;
                case PlcStatusCode.SocketError: text = "Socket error."; break;
                case PlcStatusCode.TypeNotSupported: text = "The type is not supported."; break;
                case PlcStatusCode.PcBufferSize: text = "The buffer is too small."; break;
                case PlcStatusCode.AlreadyOpened: text = "The connection is already open."; break;
                case PlcStatusCode.BadDataType: text = "The data do not fit the data type."; break;
                case PlcStatusCode.PcS7DataTypeBadRelation: text = "The data type does not fit the address."; break;
                case PlcStatusCode.BadDataCount: text = "Bad data count."; break;
                case PlcStatusCode.DemoOver: text = "The demo period is over."; break;
                default: text = code.ToString(); break;
            }
            if (socketCode != 0)
            {
                text += string.Format(CultureInfo.InvariantCulture, " (socket code {0})", socketCode);
            }
            return text;
        }

        public override string ToString()
        {
            return this.Text;
        }
    }

    /// <summary>The one exception type the library raises.</summary>
    public class PlcException : Exception
    {
        public PlcException(PlcStatusCode code, int socketCode)
            : base(PlcStatus.GetText(code, socketCode))
        {
            this.Code = code;
            this.SocketCode = socketCode;
        }

        public PlcStatusCode Code { get; private set; }

        public int SocketCode { get; private set; }

        public int ErrorCode
        {
            get { return (int)this.Code; }
        }
    }
}
