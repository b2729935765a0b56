/*
 * Fault mode holding a CTL expression, given a new random Guid when constructed.
 */
using System;

namespace PetriNetBase.Mtff
{
    [Serializable]
    public class MtffFault
    {
        public MtffFault()
        {
            Guid = System.Guid.NewGuid();
        }

        public System.Guid Guid { get; set; }

        public string CtlExpression { get; set; }
    }
}
