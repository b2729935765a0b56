/*
 * Named set of parameter-name/value bindings, readable and writable by name through the indexer
 * and convertible to a dictionary. Two configurations are equal when their names match, their
 * binding counts match and each value of this one, looked up by name in the other, matches; a
 * failed lookup counts as unequal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PetriNetBase.Sensitivity
{
    [Serializable]
    public class SensitivityConfiguration
    {
        public SensitivityConfiguration()
        {
            ParameterValues = new List<SensitivityParameterBinding>();
        }

        public SensitivityConfiguration(Dictionary<string, double> values)
        {
            // Each dictionary entry becomes one binding, so names start out unique; Name stays
            // null.
            ParameterValues = values.Select((kv) => new SensitivityParameterBinding(kv.Key, kv.Value)).ToList();
        }

        public string Name { get; set; }
        public List<SensitivityParameterBinding> ParameterValues { get; set; }


        private bool Equals(SensitivityConfiguration other)
        {
            //Check name
            if (Name != other.Name)
                return false;

            //Check for different number of variables:
            if (ParameterValues.Count != other.ParameterValues.Count)
                return false;

            //Check each variable
            foreach (var binding in ParameterValues)
            {
                double otherValue = 0.0;

                try
                {
                    // The indexer throws when the name is missing or bound more than once, and
                    // either case makes the configurations unequal.
                    otherValue = other[binding.ParameterName];
                }
                catch(Exception)
                {
                    return false;
                }

                //We have to check for exact equality to prevent false positives when clicking on new configurations
                if (Math.Abs(otherValue - binding.ParameterValue) > 0.00000000000000000001) 
                    return false;
            }

            // Reached only when every value differed by at most 1e-20: 0 against 1e-25 passes,
            // while 0.1 against 0.1000001 does not.
            return true;
        }

        public Dictionary<string, double> GetValues()
        {
            // Duplicate parameter names would make ToDictionary throw.
            return ParameterValues.ToDictionary(k => k.ParameterName, v => v.ParameterValue);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SensitivityConfiguration)obj);
        }

        public double this[string parameterName]
        {
            get
            {
                // SingleOrDefault also throws when two bindings share the name.
                var param = ParameterValues.SingleOrDefault(p => p.ParameterName == parameterName);
                if (param == null)
                    throw new ArgumentException("Parameter binding not found", "parameterName");

                return param.ParameterValue;
            }

            set
            {
                // Setting a missing name appends a new binding; setting an existing name changes
                // its value in place.
                var param = ParameterValues.SingleOrDefault(p => p.ParameterName == parameterName);
                if (param == null)
                    ParameterValues.Add(new SensitivityParameterBinding(parameterName, value));
                else
                    param.ParameterValue = value;
            }

        }
    }
}
