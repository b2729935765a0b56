/*
 * List of sensitivity parameters with an unserialized back-reference to its net. GetDefaultValues
 * maps each parameter's Name to its DefaultValue and throws if two parameters share a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PetriNetBase.Sensitivity
{
    [Serializable]
    public class SensitivityNetParameterCollection : List<SensitivityNetParameter>
    {
        [NonSerialized]
        private PetriNet petriNet;

        [XmlIgnore]
        public PetriNet PetriNet
        {
            get
            {
                return petriNet;
            }
            set
            {
                petriNet = value;
            }
        }

        public Dictionary<string, double> GetDefaultValues()
        {
            return this.ToDictionary(k => k.Name, v => v.DefaultValue);
        }
    }
}
