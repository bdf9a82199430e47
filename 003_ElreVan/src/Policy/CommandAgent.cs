/*
 * Holds the settings for one command (an executable, its arguments, a file or folder path with a
 * copy target and copy option, an interactive flag, a success code and a quit-on-failure flag) and
 * converts them to and from XML. GetXmlElement writes each setting as a named child of a
 * CommandAgentConfiguration element. The static LoadXml reads the same child names back into a new
 * instance. The two methods must therefore keep their element names and value formats in step.
 */
using System;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Runtime.CompilerServices;

using ElreVan.Utilities;

namespace ElreVan.Policy
{
    /// <summary>
    /// ReturnCode is the only field that the XML form does not carry.
    /// </summary>
    [Serializable]
    public class CommandAgent
    {
        /// <summary>
        /// Neither GetXmlElement nor LoadXml touches this field, so an instance built by LoadXml
        /// always has ReturnCode 0.
        /// </summary>
        private int returnCode;
        public int ReturnCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return returnCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { returnCode = value; }
        }


        private string executer;
        public string Executer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return executer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { executer = value; }
        }


        private string fileOrFolderPath;
        public string FileOrFolderPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fileOrFolderPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { fileOrFolderPath = value; }
        }


        private string copyTo;
        public string CopyTo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return copyTo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { copyTo = value; }
        }


        private string arguments;
        public string Arguments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return arguments; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { arguments = value; }
        }


        private CopyOption copyOption;
        public CopyOption FileCopyOption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return copyOption; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { copyOption = value; }
        }


        private bool runInteractively;
        public bool RunInteractively
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return runInteractively; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { runInteractively = value; }
        }


        /// <summary>
        /// Kept as a string rather than a number, and written and read back unchanged.
        /// </summary>
        private string successCode;
        public string SuccessCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return successCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { successCode = value; }
        }


        private bool quitOnFailure;
        public bool QuitOnFailure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quitOnFailure; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { quitOnFailure = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XElement GetXmlElement()
        {
            Tracer.LogEntrace();

            // The order of children here does not matter to LoadXml, which finds each child by
            // name.
            XElement srcTree = new XElement("CommandAgentConfiguration");
            // A null string property yields an empty element, which LoadXml reads back as an empty
            // string, so null does not survive a round trip.
            srcTree.Add(new XElement("Executer", Executer));
            srcTree.Add(new XElement("Arguments", Arguments));
            // Writes the enum member's name, which Enum.Parse in LoadXml turns back into the
            // value.
            srcTree.Add(new XElement("FileCopyOption", FileCopyOption.ToString()));
            srcTree.Add(new XElement("FileOrFolderPath", FileOrFolderPath));
            srcTree.Add(new XElement("CopyTo", CopyTo));
            // bool.ToString writes "True" or "False", which bool.Parse accepts when loading.
            srcTree.Add(new XElement("RunInteractively", RunInteractively.ToString()));
            // SuccessCode must be non-null here because ToString is called on it directly, unlike
            // the other strings, which may be null.
            srcTree.Add(new XElement("SuccessCode", SuccessCode.ToString()));
            srcTree.Add(new XElement("QuitOnFailure", QuitOnFailure.ToString()));

            Tracer.LogExit();
            return srcTree;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CommandAgent LoadXml(XElement xmlElement)
        {
            // Every child must be present: Element returns null for a missing name, and the .Value
            // that follows then throws NullReferenceException, so nothing is returned.
            CommandAgent srcObjCmdAgent = new CommandAgent();
            srcObjCmdAgent.Executer = xmlElement.Element("Executer").Value.ToString();
            srcObjCmdAgent.Arguments = xmlElement.Element("Arguments").Value.ToString();
            // Enum.Parse matches names case-sensitively and throws ArgumentException for an
            // unknown name. A numeric string is also accepted, even one that matches no member.
            srcObjCmdAgent.FileCopyOption = (CopyOption)Enum.Parse(typeof(CopyOption), xmlElement.Element("FileCopyOption").Value);
            srcObjCmdAgent.FileOrFolderPath = xmlElement.Element("FileOrFolderPath").Value.ToString();
            srcObjCmdAgent.CopyTo = xmlElement.Element("CopyTo").Value.ToString();
            // bool.Parse ignores case and surrounding whitespace, but throws FormatException for
            // any text other than true or false.
            srcObjCmdAgent.RunInteractively = bool.Parse(xmlElement.Element("RunInteractively").Value);
            srcObjCmdAgent.SuccessCode = xmlElement.Element("SuccessCode").Value.ToString();
            srcObjCmdAgent.QuitOnFailure = bool.Parse(xmlElement.Element("QuitOnFailure").Value.ToString());

            return srcObjCmdAgent;
        }
    }
}
