/*
 * Attribute that carries one version string, set through the constructor or Version and allowed
 * once on a class.
 */
using System;

namespace PetriNetBase
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ToolVersionAttribute : Attribute
    {
        private string version;

        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        
        public ToolVersionAttribute(string _version)
        {
            version = _version;
        }
    }
}
