/*
 * List of sensitivity configurations holding a back-reference to its Petri net, kept out of binary
 * serialization by NonSerialized and out of XML by XmlIgnore.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PetriNetBase.Sensitivity
{
    [Serializable]
    public class SensitivityConfigurationCollection : List<SensitivityConfiguration>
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
    }
}
