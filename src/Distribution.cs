/*
 * Holds one probability distribution, made of a type and up to two numeric parameters, and draws
 * random values from it. The public constructors check that the number of parameters matches the
 * type and pass them to SetDistribution, which also creates the instance's Random. GenerateValue
 * then dispatches on the type to one sampling helper that reads param1, param2 and that generator.
 * GetParamName and GetParamNumber supply display labels and parameter counts. ToString shows
 * either the type label or, for an exponential, the rate text kept in RateLinearCombination.
 */
using System;

namespace PetriNetBase
{
    /// <summary>
    /// Represents a stochastic distribution.
    /// </summary>
    [Serializable]
    public class Distribution
    {
        /// <summary>
        /// Represents the different distribution types.
        /// </summary>
        public enum DistributionType : int 
        { 
            Fix=0, 
            Uniform=1, 
            Exponential=2, 
            Normal=3, 
            StdNormal=4, 
            Infinite=5, 
            Immediate=6 
        };

        /// <summary>
        /// Free text kept alongside the parameters; in this class it is read only by ToString, for
        /// exponential distributions, and carried over by Copy, while GenerateValue never uses it.
        /// </summary>
        private string rateLinearCombination = "";

        public string RateLinearCombination
        {
            get { return rateLinearCombination; }
            set { rateLinearCombination = value; }
        }

        /// <summary>
        /// Copies the type, both parameters and the rate text, but gives the copy a new Random
        /// instead of sharing this instance's generator, so drawing from one does not advance the
        /// other.
        /// </summary>
        public Distribution Copy()
        {
            Distribution d = new Distribution();
            d.param1 = param1;
            d.param2 = param2;
            d.type = type;
            d.random = new Random();
            d.rateLinearCombination = this.rateLinearCombination;
            return d;
        }

        /// <summary>
        /// Used only by Copy, which fills every field itself; an instance created here and left
        /// unfilled would have a null generator.
        /// </summary>
        private Distribution() { }

        private double param1;
        private double param2;
        private DistributionType type;

        private Random random;

        public DistributionType Type { get { return type; } }

        /// <summary>
        /// Returns a string describing the parameter 
        /// </summary>
        public static string GetParamName(DistributionType typ, int param)
        {
            // Index 0 gives the label of the type itself, and 1 and 2 give the labels of its
            // parameters; for example (Uniform, 2) gives "maximum", while (Fix, 2) or (StdNormal,
            // 1) falls through and returns null.
            switch (typ)
            {
                case DistributionType.Fix: if (param == 0) return "Fix"; if (param == 1) return "value"; break;
                case DistributionType.Uniform: if (param == 0) return "Uniform"; if (param == 1) return "minimum"; if (param == 2) return "maximum"; break;
                case DistributionType.Exponential: if (param == 0) return "Exponential"; if (param == 1) return "lambda"; break;
                case DistributionType.Normal: if (param == 0) return "Normal"; if (param == 1) return "expected value"; if (param == 2) return "sqrt(sigma^2)"; break;
                case DistributionType.StdNormal: if (param == 0) return "Standard Normal"; break;
                case DistributionType.Infinite: if (param == 0) return "Infinite [1..∞]"; break;
                case DistributionType.Immediate: if (param == 0) return "Immediate"; break;
            }
            return null;
        }

        public string GetParamName(int param)
        {
            return GetParamName(type, param);
        }

        /// <summary>
        /// Matches the constructor that accepts each type: Fix and Exponential take one value,
        /// Uniform and Normal take two, and the rest take none; a value outside the enum also
        /// yields 0.
        /// </summary>
        public static int GetParamNumber(DistributionType typ)
        {
            switch (typ)
            {
                case DistributionType.Fix: return 1;
                case DistributionType.Uniform: return 2;
                case DistributionType.Exponential: return 1;
                case DistributionType.Normal: return 2;
                case DistributionType.StdNormal: return 0;
                case DistributionType.Infinite: return 0;
                case DistributionType.Immediate: return 0;
            }
            return 0;
        }

        /// <summary>
        /// Parameters are numbered from 1, as in GetParamName; any other index returns 0, and so
        /// does a parameter the type does not use, because SetDistribution stores 0 there.
        /// </summary>
        public double GetParam(int param)
        {
            if (param == 1) return param1;
            if (param == 2) return param2;
            return 0;
        }


        /// <summary>
        /// Creates a distribution with less then 2 parameters.
        /// </summary>
        /// <param name="type">Type of the distribution.</param>
        /// <exception cref="ArgumentOutOfRangeException">If invalid number of parameters is gien to the distribution.</exception>
        public Distribution(DistributionType type)
        {
            // Only the parameterless types pass and any other type throws, so a constructed
            // instance has as many parameters as GetParamNumber reports for its type.
            if (type == DistributionType.StdNormal || type == DistributionType.Infinite || type == DistributionType.Immediate)
                SetDistribution(type, 0, 0);
            else
                throw new ArgumentOutOfRangeException("The number of the parameters of distribution are not valid.");
        }
        /// <summary>
        /// Creates a distribution with one parameter.
        /// </summary>
        /// <param name="type">Type of the distribution.</param>
        /// <param name="param1">Parameter of the distribution.</param>
        public Distribution(DistributionType type, double param1)
        {
            if (type == DistributionType.Exponential || type == DistributionType.Fix)
                SetDistribution(type, param1, 0);
            else
                throw new ArgumentOutOfRangeException("The number of the parameters of distribution are not valid.");
        }

        /// <summary>
        /// Creates a distribution with two parameters.
        /// </summary>
        /// <param name="type">Type of the distriution.</param>
        /// <param name="param1">First parameter of the distribution.</param>
        /// <param name="param2">Second parameter of the distribution.</param>
        public Distribution(DistributionType type, double param1, double param2)
        {
            if (type == DistributionType.Normal || type == DistributionType.Uniform)
                SetDistribution(type, param1, param2);
            else
                throw new ArgumentOutOfRangeException("The number of the parameters of distribution are not valid.");
        }

        /// <summary>
        /// The only place the public constructors set state; creating the Random here gives every
        /// constructed instance a generator before GenerateValue can be called.
        /// </summary>
        private void SetDistribution(DistributionType type, double param1, double param2)
        {
            this.type = type;
            this.param1 = param1;
            this.param2 = param2;

            random = new Random();
        }

        private double GenerateUniformValue()
        {
            // Scales a draw U from [0, 1) onto the interval: with minimum 2, maximum 5 and U = 0.5
            // the result is 2 + 3 * 0.5 = 3.5; the maximum itself is never reached.
            return param1 + (param2 - param1) * random.NextDouble();
        }

        private double GenerateExponentialValue()
        {
            // Inverse-transform sampling with rate lambda = param1, giving a mean of 1 / lambda:
            // with lambda 2 and U = 0.25, -ln(0.25) / 2 ≈ 1.386 / 2 ≈ 0.693.
            return -Math.Log(random.NextDouble()) / param1;

        }

        private double GenerateStdNormalValue()
        {
            // Box–Muller transform that keeps only the cosine output; it uses two uniform draws
            // per value and yields mean 0 and standard deviation 1.
            return Math.Sqrt(-2 * Math.Log(random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
        }
        private double GenerateInfiniteValue()
        {
            // Scales a uniform draw onto [0, int.MaxValue), so the result is a large non-integer
            // double rather than an actual infinity.
            return random.NextDouble()* int.MaxValue;
        }

        private double GenerateImmediateValue()
        {
            return 0;
        }

        private double GenerateNormalValue()
        {
            // Shifts and scales a standard normal draw: with expected value 10, deviation 2 and a
            // standard draw of 1.5 the result is 1.5 * 2 + 10 = 13.
            return GenerateStdNormalValue() * param2 + param1;
        }


        /// <summary>
        /// Generates a value according to the distribution type and the parameters of the instance.
        /// </summary>
        public double GenerateValue()
        {
            // Fix returns param1 without touching the generator; an enum value outside the
            // declared members, which only a cast can produce, reaches the default branch and
            // throws.
            switch (type)
            {
                case DistributionType.Exponential: return GenerateExponentialValue();
                case DistributionType.Normal: return GenerateNormalValue();
                case DistributionType.StdNormal: return GenerateStdNormalValue();
                case DistributionType.Infinite: return GenerateInfiniteValue();
                case DistributionType.Immediate: return GenerateImmediateValue();
                case DistributionType.Uniform: return GenerateUniformValue();
                case DistributionType.Fix: return param1;
                default: throw new Exception("Unknown distribution.");
            }

        }

        public override string ToString()
        {
            // A non-blank rate text replaces the label only for exponential distributions; every
            // other case, including an exponential with empty or whitespace text, shows the type
            // label from GetParamName(0).
            if (this.Type == DistributionType.Exponential && ! string.IsNullOrWhiteSpace(this.RateLinearCombination))
            return this.rateLinearCombination;

                return GetParamName(0);

        }
    }

}
