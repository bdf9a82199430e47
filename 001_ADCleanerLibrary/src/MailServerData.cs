/*
 * Reads and writes SMTP settings as attributes of a single XML element in mailserverconfig.xml,
 * stored beside the assembly. Save encrypts the password with EncryptDecrypt before writing, and
 * Load decrypts it with the same key, so the two must stay paired. When the file is missing, Load
 * returns an object with null strings and UseSSL false.
 */
using ElreVan.Utilities;
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace ADCleanerLibrary
{
public class MailServerData
{
	private const string mailServerXMLName = "mailserverconfig.xml";

	private const string mailserverdata_Element = "MailServerData";

	private const string smptserver_Attribute = "smtpserver";

	private const string smtpPort_Attribute = "smtpport";

	private const string userName_Attribute = "username";

	private const string password_Attribute = "password";

	private const string usessl_Attribute = "usessl";

	private static string mailServerXMLPath;

	public string UserName
	{
		get;
		set;
	}

	public string Password
	{
		get;
		set;
	}

	public string SMTPServer
	{
		get;
		set;
	}

	public string SMTPPort
	{
		get;
		set;
	}

	public bool UseSSL
	{
		get;
		set;
	}

	
	/// <summary>
	/// The path is cached in a static field after the first read, but every read is still traced.
	/// </summary>
	public static string MailServerXMLPath
	{
		get
		{
			Tracer.LogEntrace();
            if (mailServerXMLPath == null)
                mailServerXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),@"mailserverconfig.xml");
			
			Tracer.LogExit(mailServerXMLPath);
			return mailServerXMLPath;
		}
	}

	public static MailServerData Load()
	{
		Tracer.LogEntrace();
		MailServerData mailServerData = new MailServerData();
		if (File.Exists(MailServerData.MailServerXMLPath))
		{
			XElement xElement = XElement.Load(MailServerData.MailServerXMLPath);
			// Attributes are looked up by name, so their order in the file does not matter. A
			// missing attribute other than usessl throws NullReferenceException to the caller.
			mailServerData.UserName = xElement.Attribute("username").Value;
			try
			{
				// Files without usessl, or with a value that is not a boolean, keep UseSSL false
				// and only log a note.
				mailServerData.UseSSL = Convert.ToBoolean(xElement.Attribute("usessl").Value);
			}
			catch
			{
				Tracer.Log("Mail server file needs to be updated", new object[0]);
			}
			mailServerData.SMTPServer = xElement.Attribute("smtpserver").Value;
			mailServerData.SMTPPort = xElement.Attribute("smtpport").Value;
			EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
			mailServerData.Password = encryptDecrypt.Decrypt(xElement.Attribute("password").Value, EncryptDecrypt.EncryptDecryptKey);
		}
		else
		{
			Tracer.Log("Mail server file not found", new object[0]);
		}
		Tracer.LogExit();
		return mailServerData;
	}

	public static void Save(MailServerData mailServerData)
	{
		Tracer.LogEntrace();
		EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
		string value = encryptDecrypt.Encrypt(mailServerData.Password, EncryptDecrypt.EncryptDecryptKey);
		// Every attribute, including usessl, is written, so a file saved here loads without the
		// update note.
		XElement xElement = new XElement("MailServerData", new XAttribute("username", mailServerData.UserName), new XAttribute("usessl", mailServerData.UseSSL), new XAttribute("smtpserver", mailServerData.SMTPServer), new XAttribute("smtpport", mailServerData.SMTPPort), new XAttribute("password", value));
		xElement.Save(MailServerData.MailServerXMLPath);
		Tracer.LogExit();
	}
}
}
