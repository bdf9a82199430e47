/*
 * Stores two directory container paths, one for users and one for computers, as attributes of a
 * single TargetContainer element in an XML file next to the running assembly. Each static property
 * reads or rewrites that file on every access, and nothing is cached. The nested class converts
 * between the element and an in-memory pair of strings. A read never throws: a missing file,
 * unreadable XML or an absent attribute gives an empty string. Writing one property first loads
 * the file, so the other stored value is kept.
 */
using System;
using Utilities = ElreVan.Utilities;
using System.IO;
using System.Xml.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ADCleaner
{
    public class MoveToSettings
    {
        #region Member
        /// <summary>
        /// This is the in-memory form of the file's root element. Both fields start empty, so a
        /// missing attribute reads back as an empty string.
        /// </summary>
        class TargetContainer
        {
            string userContainer = "";
            string computerContainer = "";
            public string UserContainer
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return userContainer; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { userContainer = value; }
            }
            public string ComputerContainer
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return computerContainer; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { computerContainer = value; }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TargetContainer()
            { }
            //目標OU
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static XElement GetXElement(TargetContainer targetContainer)
            {
                Utilities.Tracer.LogEntrace();
                // Both attributes are written every time, so each save produces the full pair.
                XName rootXElement = "TargetContainer";
                XElement eleRoot = new XElement(rootXElement,
                    new XAttribute("UserContainer", targetContainer.UserContainer),
                    new XAttribute("ComputerContainer", targetContainer.ComputerContainer));
                Utilities.Tracer.LogExit(eleRoot.ToString());
                return eleRoot;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static TargetContainer GetClass(XElement xElement)
            {
                Utilities.Tracer.LogEntrace();
                TargetContainer targetContainer = new TargetContainer();
                // Each attribute is read in its own try block. When one is absent, Attribute
                // returns null and the resulting exception is swallowed, which leaves that field
                // empty while the other is still read. For example, an element with only
                // UserContainer gives ComputerContainer as "".
                try { targetContainer.UserContainer = xElement.Attribute("UserContainer").Value; }
                catch { }
                try { targetContainer.ComputerContainer = xElement.Attribute("ComputerContainer").Value; }
                catch { }
                Utilities.Tracer.LogExit();
                return targetContainer;
            }
        }
        #endregion
        #region Property
        private static string XMLPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string xmlPath = "MoveToSettings.xml";
                // The path is resolved against the directory of the executing assembly, so the
                // same file is used whatever the current working directory is.
                return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), xmlPath);
            }
           
        }
        //User Container
        public static string UserContainer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Utilities.Tracer.LogEntrace();

                string value = "";
                // Any load or parse failure is logged, and the getter then returns the empty
                // default instead of throwing.
                try
                {
                    if (File.Exists(XMLPath))
                    {
                        XElement xElement = XElement.Load(XMLPath);
                        if (xElement != null)
                        {
                            TargetContainer targetContainer = TargetContainer.GetClass(xElement);
                            value = targetContainer.UserContainer;
                        }
                    }
                }

                catch (Exception ex)
                {
                    Utilities.Tracer.LogException(ex);
                }
                Utilities.Tracer.LogExit(value);
                return value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike the getter, the setter has no try block, so load or save errors reach the
                // caller.
                Utilities.Tracer.LogEntrace(value.ToString());

                TargetContainer targetContainer = null;
                if (File.Exists(XMLPath))
                {
                    XElement xElement = XElement.Load(XMLPath);
                    if (xElement != null)
                    {
                        // The existing ComputerContainer is carried over. For example, setting
                        // UserContainer to "OU=A" on a file that holds ComputerContainer "OU=B"
                        // writes both OU=A and OU=B.
                        targetContainer = TargetContainer.GetClass(xElement);
                        targetContainer.UserContainer = value;
                        // The old file is deleted, and then the file is written again from the
                        // merged values.
                        File.Delete(XMLPath);
                    }
                }
                else
                {
                    // When there is no file yet, ComputerContainer is written as an empty string.
                    targetContainer = new TargetContainer();
                    targetContainer.UserContainer = value;
                }
                XElement x = TargetContainer.GetXElement(targetContainer);
                x.Save(XMLPath);
                Utilities.Tracer.LogExit();
            }
        }
        //Computer Container
        public static string ComputerContainer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Utilities.Tracer.LogEntrace();

                // This uses the same read path as UserContainer but returns only the computer
                // attribute, and it gives "" on any failure.
                string value = "";
                try
                {
                    if (File.Exists(XMLPath))
                    {
                        XElement xElement = XElement.Load(XMLPath);
                        if (xElement != null)
                        {
                            TargetContainer targetContainer = TargetContainer.GetClass(xElement);
                            value = targetContainer.ComputerContainer;
                        }
                    }
                }

                catch (Exception ex)
                {
                    Utilities.Tracer.LogException(ex);
                }
                Utilities.Tracer.LogExit(value);

                return value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Utilities.Tracer.LogEntrace(value.ToString());

                // This mirrors the UserContainer setter: the stored user container is kept and
                // only the computer container is replaced; with no file, UserContainer is written
                // as "".
                TargetContainer targetContainer = null;
                if (File.Exists(XMLPath))
                {
                    XElement xElement = XElement.Load(XMLPath);
                    if (xElement != null)
                    {
                        targetContainer = TargetContainer.GetClass(xElement);
                        targetContainer.ComputerContainer = value;
                        File.Delete(XMLPath);
                    }
                }
                else
                {
                    targetContainer = new TargetContainer();
                    targetContainer.ComputerContainer = value;
                }
                XElement x = TargetContainer.GetXElement(targetContainer);
                x.Save(XMLPath);
                Utilities.Tracer.LogExit();
            }
        }
        #endregion
        /// <summary>
        /// All members are static, so an instance holds no state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MoveToSettings()
        {
        }
    }
}
