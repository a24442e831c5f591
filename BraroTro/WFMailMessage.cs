/*
 * Pairs a MimeKit message with a string identifier so both travel together; the parameterless
 * constructor leaves both properties null until they are set.
 */
using MimeKit;

namespace BraroTro
{
    public class WFMailMessage
    {
        public MimeMessage MailMessage
        {
            get;
            set;
        }

        public string Uid
        {
            get; 
            set;
        }

        public WFMailMessage()
        {

        }

        public WFMailMessage(MimeMessage mimeMessage, string uniqueId)
        {
            MailMessage = mimeMessage;
            Uid = uniqueId;
        }
    }
}
