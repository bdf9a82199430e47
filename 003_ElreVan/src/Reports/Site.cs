namespace ElreVan.Reports
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A plain ISite whose Name carries a value for the component it is set on (Scheduler keeps
    /// the schedule XML on its timer this way).
    /// </summary>
    public class Site : ISite
    {
        public Site(IComponent component, IContainer container)
        {
            Component = component;
            Container = container;
        }

        public IComponent Component { get; private set; }

        public IContainer Container { get; private set; }

        public bool DesignMode
        {
            get { return false; }
        }

        public string Name { get; set; }

        public object GetService(Type serviceType)
        {
            return null;
        }
    }
}
