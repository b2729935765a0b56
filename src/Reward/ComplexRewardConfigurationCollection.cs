/*
 * List of complex reward configurations holding a back-reference to its net that neither binary
 * nor XML serialization writes out.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PetriNetBase.Reward
{
    [Serializable]
    public class ComplexRewardConfigurationCollection : List<ComplexRewardConfiguration>
    {
        [NonSerialized]
        private PetriNet net;

        [XmlIgnore]
        public PetriNet Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
            }
        }
    }
}
