/*
 * Sends one email over SMTP using settings fixed in the constructor. Each SendMail call builds a
 * fresh MailMessage and SmtpClient from those fields. If the first send throws, it writes the
 * machine's fully qualified host name into a private SmtpClient field through reflection and
 * retries once with the same client and message, rethrowing if that also fails. The reflected
 * FieldInfo and the host name are static caches shared by all instances. Attachments are added by
 * file path before sending and go out with every later call.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Collections;
using System.Runtime.CompilerServices;

namespace ElreVan.Utilities
{
    /// <summary>
    /// The SMTPMailClient is used to send email.
    /// </summary>
    public class SMTPMailClient
    {
        /// <summary>
        /// Cached reflection handle for SmtpClient's private host-name field. It is null until
        /// first needed and stays null if no field by that name exists.
        /// </summary>
        private static FieldInfo localHostName = null;

        /// <summary>
        /// Fully qualified host name cached for the process; empty means it has not been found or
        /// is not available.
        /// </summary>
        private static string localHost = String.Empty;

        private string userName;

        private string password;

        private string smtpServer;

        private int port;

        private string subject;

        private string mailBody;

        private ArrayList attachments;

        private bool isBodyHTML;

        private bool useSSL;

        private bool ishigh_priority;
        /// <summary>
        /// Computes the host name lazily. If it cannot be found, it stays empty and GetLocalHost
        /// runs again on the next read.
        /// </summary>
        private static string LocalHost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (String.IsNullOrEmpty(localHost))
                    localHost = GetLocalHost();
                Tracer.Log("LocalHost is: ", localHost);
                return localHost;
            }
        }
        /// <summary>
        /// Picks "localHostName" on a version 4 runtime or an OS version of 6.1 or later, and
        /// "domainOfficeName" otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLocalHostFieldNameByVersion()
        {
            string fieldName = String.Empty;
            //Environment.Version.Major will return 2 if we are running the dll using the framework 3.5 or 3.5.1 or 3 or 2
            //note that the application can be targetted at framework 4, but in app.config, if the 'useLegacyV2RuntimeActivationPolicy' is set to true
            //then Environment.Version.Major will still return 2 because the host is used is from the v2 runtime. Hence for avoiding any confusion,
            //also check OSVersion
            if (Environment.Version.Major == 4 || Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 1))
                fieldName = "localHostName";
            else
                fieldName = "domainOfficeName";
            Tracer.LogExit("getting the fieldnamme",fieldName);
            return fieldName;
        }
        /// <summary>
        /// Default of 100 seconds, kept by the constructors that take no timeout; GetSMTPClient
        /// converts it to milliseconds.
        /// </summary>
        private int timeout_seconds = 100;
        /// <summary>
        /// Leaves useSSL, isBodyHTML and high priority false. Every constructor creates the
        /// attachment list, which GetMailMessage needs to be non-null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SMTPMailClient(string userName, string password, string smtpServer, int port, string subject, string mailBody)
        {
            this.userName = userName;
            this.password = password;
            this.smtpServer = smtpServer;
            this.port = port;
            this.subject = subject;
            this.mailBody = mailBody;
            this.attachments = new ArrayList();
        }

        /// <summary>
        /// Adds SSL and HTML-body settings; the timeout stays at 100 seconds and priority stays
        /// normal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SMTPMailClient(string userName, string password, string smtpServer, int port, string subject, string mailBody,bool useSSL,bool isBodyHTML)
        {
            this.userName = userName;
            this.password = password;
            this.smtpServer = smtpServer;
            this.port = port;
            this.subject = subject;
            this.mailBody = mailBody;
            this.useSSL = useSSL;
            this.isBodyHTML = isBodyHTML;
            this.attachments = new ArrayList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SMTPMailClient(string userName, string password, string smtpServer, int port, string subject, string mailBody, bool useSSL)
        {
            this.userName = userName;
            this.password = password;
            this.smtpServer = smtpServer;
            this.port = port;
            this.subject = subject;
            this.mailBody = mailBody;
            this.attachments = new ArrayList();
            this.useSSL = useSSL;
        }

        /// <summary>
        /// Sets SSL and the timeout in seconds; the body stays plain text and priority normal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SMTPMailClient(string userName, string password, string smtpServer, int port, string subject, string mailBody, bool useSSL, int timeout_seconds)
        {
            this.userName = userName;
            this.password = password;
            this.smtpServer = smtpServer;
            this.port = port;
            this.subject = subject;
            this.mailBody = mailBody;
            this.attachments = new ArrayList();
            this.useSSL = useSSL;
            this.timeout_seconds = timeout_seconds;
        }

        /// <summary>
        /// This is the only constructor that sets high priority, and it also sets every other
        /// option.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SMTPMailClient(string userName, string password, string smtpServer, int port, string subject, string mailBody, bool useSSL,bool isbodyHtml, int timeout_seconds,bool ishighpriority)
        {
            this.userName = userName;
            this.password = password;
            this.smtpServer = smtpServer;
            this.port = port;
            this.subject = subject;
            this.mailBody = mailBody;
            this.attachments = new ArrayList();
            this.useSSL = useSSL;
            this.timeout_seconds = timeout_seconds;
            this.isBodyHTML = isbodyHtml;
            this.ishigh_priority = ishighpriority;
        }


        /// <summary>
        /// The path is stored as given. The file is opened only when GetMailMessage builds the
        /// message, so a missing file fails at SendMail and not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAttachment(string path)
        {
            this.attachments.Add(path);
        }

        /// <summary>
        /// Writes LocalHost into the client's private host-name field, looking the field up only
        /// once per process. If the lookup returned null, SetValue throws NullReferenceException,
        /// which SendMailWithFQHN logs and rethrows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetLocalHostField(SmtpClient client)
        {
            Tracer.LogEntrace(client.Host);
            if (localHostName == null)
                localHostName = GetLocalHostNameField();
            localHostName.SetValue(client, LocalHost);
            Tracer.LogExit();
        }
        /// <summary>
        /// Looks up a non-public instance field of SmtpClient by the name chosen for the running
        /// version, and returns null when none exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FieldInfo GetLocalHostNameField()
        {
            Tracer.LogEntrace();
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            FieldInfo info = typeof(SmtpClient).GetField(GetLocalHostFieldNameByVersion(), flags);
            if (info != null)
                Tracer.Log(info.Name);
            else
                Tracer.Log("no field by the name localHostName or domainOfficeName found, hence returning null");
            Tracer.LogExit();
            return info;
        }
        //This seems to be the only right approach of getting the fully qualified name,
        //Dns.GetHostEntry is not used because the DNS might not be proper and sometimes it will not return just the pure machine name
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetLocalHost()
        {
            // Builds "host.domain" from the IP global properties, so "pc1" and "corp.local" give
            // "pc1.corp.local". When either part is empty, localHost is left empty and returned
            // that way.
            Tracer.LogEntrace();
            
            if (String.IsNullOrEmpty(localHost))
            {
                IPGlobalProperties globalproperties = IPGlobalProperties.GetIPGlobalProperties();
                if (!String.IsNullOrEmpty(globalproperties.HostName) && !String.IsNullOrEmpty(globalproperties.DomainName))
                {
                    localHost = globalproperties.HostName + "." + globalproperties.DomainName;
                    Tracer.Log(localHost, globalproperties.HostName, globalproperties.DomainName);
                }
                else
                {
                    Tracer.Log("The hostname or the domainname property of the IPGlobalProperties is empty (possibly DName string empty), hence returning empty localhost", globalproperties.HostName, globalproperties.DomainName);
                }
            }
            Tracer.LogExit(localHost);
            return localHost;
        }

        /// <summary>
        /// The sender is userName, so it must be a valid address; "to" may hold several addresses
        /// separated by commas. Subject and body are set only when non-empty, and a null subject or
        /// body throws on Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MailMessage GetMailMessage(string to)
        {
            MailMessage mail = new MailMessage(this.userName, to);
            mail.IsBodyHtml = this.isBodyHTML;
            if (ishigh_priority == true)
                mail.Priority = MailPriority.High;
            else
                mail.Priority = MailPriority.Normal;


            if (this.subject.Length != 0)
                mail.Subject = this.subject;

            if (mailBody.Length != 0)
                mail.Body = this.mailBody;

            // Each stored path becomes an Attachment, which opens the file at this point.
            if (attachments.Count != 0)
            {
                foreach (string atth in attachments)
                    mail.Attachments.Add(new System.Net.Mail.Attachment(atth));
            }

            return mail;
        }

        /// <summary>
        /// Builds a client for the configured server and port. Credentials are attached only when a
        /// password is set; otherwise none are set on the client.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SmtpClient GetSMTPClient()
        {
            SmtpClient client = new SmtpClient(this.smtpServer, this.port);
            client.Timeout = timeout_seconds * 1000; //timeout in miliseconds. eg- 100000 miliseconds = 100 seconds. 
            if (!String.IsNullOrEmpty(password))
            {
                NetworkCredential networkCredential = new NetworkCredential(this.userName, password);
                client.Credentials = networkCredential;
            }

            return client;
        }
        /// <summary>
        /// Send mail to "to" list. 
        /// </summary>
        /// <param name="to"> mail addresses, "," as seperator.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendMail(string to)
        {
            // A new message and client are built on every call, so attachments added between calls
            // are included.
            MailMessage msg = GetMailMessage(to);
            SmtpClient client = GetSMTPClient();
            try
            {
                // EnableSsl is set before the first send, and the retry reuses this same client,
                // so the setting carries over.
                client.EnableSsl = this.useSSL;
                client.Send(msg);

            }
            catch(Exception ex)
            {
                // Any failure, not only a rejected greeting, leads to one retry with the fully
                // qualified host name; an exception from that retry reaches the caller.
                Tracer.LogException(ex);
                SendMailWithFQHN(client, msg);
            }
        }

        /// <summary>
        /// Retries on the client from the failed attempt after setting its host-name field; an
        /// exception is logged and rethrown unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendMailWithFQHN(SmtpClient client, MailMessage mail)
        {
            try
            {
                SetLocalHostField(client);
                client.Send(mail);
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
                throw;
            }
        }

    }

}
