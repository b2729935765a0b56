using System;

namespace PetriNetBase.Sensitivity
{
    /// <summary>
    /// A named net parameter and the value it takes when no sensitivity configuration sets it.
    /// </summary>
    [Serializable]
    public class SensitivityNetParameter
    {
        public SensitivityNetParameter()
        {
        }

        public string Name { get; set; }
        public double DefaultValue { get; set; }
    }
}
