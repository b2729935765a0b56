/*
 * Mutable pair of parameter name and value; the parameterless constructor leaves the name null and
 * the value 0.
 */
using System;

namespace PetriNetBase.Sensitivity
{
    [Serializable]
    public class SensitivityParameterBinding
    {
        public SensitivityParameterBinding()
        {
        }

        public SensitivityParameterBinding(string name, double value)
        {
            ParameterName = name;
            ParameterValue = value;
        }

        public string ParameterName { get; set; }
        public double ParameterValue { get; set; }
    }
}
