/*
 * Named list of fault modes whose equality and hash code depend only on ConfigurationName, so two
 * configurations with the same name but different faults count as equal.
 */
using System;
using System.Collections.Generic;

namespace PetriNetBase.Mtff
{
    [Serializable]
    public class MtffFaultConfiguration
    {
        /// <summary>
        /// Leaves FaultModes null; only the named constructor creates the list.
        /// </summary>
        public MtffFaultConfiguration()
        {
        }

        public MtffFaultConfiguration(string configurationName)
        {
            ConfigurationName = configurationName;
            FaultModes = new List<MtffFault>();
        }

        public string ConfigurationName { get; set; }
        public List<MtffFault> FaultModes { get; set; }


        protected bool Equals(MtffFaultConfiguration other)
        {
            return string.Equals(ConfigurationName, other.ConfigurationName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The types must match exactly, so an instance of a derived class never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((MtffFaultConfiguration)obj);
        }

        public override int GetHashCode()
        {
            return ConfigurationName.GetHashCode();
        }
    }
}
