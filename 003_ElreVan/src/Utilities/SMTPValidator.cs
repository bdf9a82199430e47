using System;
using System.Net.Mail;
using System.Runtime.CompilerServices;

namespace ElreVan.Utilities
{
    /// <summary>
    /// A plain check of an SMTP address as a user types it.
    /// </summary>
    public static class SMTPValidator
    {
        /// <summary>
        /// True when address is one bare e-mail address (no display name): it parses as a
        /// MailAddress, the whole text is that address, and the part after the @ holds a dot
        /// that neither opens nor closes it. "a@adc.test" passes; "a", "a@b", "a@b." and
        /// "A &lt;a@b.c&gt;" do not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidAddress(string address)
        {
            Tracer.LogEntrace(address);
            bool result = false;
            if (!string.IsNullOrEmpty(address))
            {
                try
                {
                    MailAddress mailAddress = new MailAddress(address);
                    string host = mailAddress.Host;
                    int dot = host.IndexOf('.');
                    result = mailAddress.Address.Equals(address, StringComparison.Ordinal)
                        && address.IndexOf('@') > 0
                        && dot > 0 && !host.EndsWith(".", StringComparison.Ordinal);
                }
                catch (FormatException ex)
                {
                    Tracer.LogException(ex);
                }
            }
            Tracer.LogExit(result);
            return result;
        }
    }
}
