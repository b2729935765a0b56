/*
 * Checks that reward, fault and sensitivity configurations are compared by value, and that
 * sensitivity values and the defaults of net parameters read back as dictionaries. Each test
 * builds its own objects and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using PetriNetBase.Mtff;
using PetriNetBase.Reward;
using PetriNetBase.Sensitivity;
using Xunit;

namespace PetriNetBase.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Builds a state reward with one CTL reward and one place rate reward. Two calls with the
        /// same arguments give separate objects that match in every field, so the tests can vary
        /// just the name or just the nested scale factor.
        /// </summary>
        private static StateRewardConfiguration StateReward(string name, double scale)
        {
            StateRewardConfiguration reward = new StateRewardConfiguration(name);
            reward.CtlBasedRewards.Add(new CtlReward() { CtlExpression = "AG p", RewardExpression = "1" });
            reward.PlaceRateRewards.Add(new SimpleReward() { ElementId = "id1", ElementName = "P", ScaleFactor = scale });
            return reward;
        }

        [Fact]
        public void RewardConfigurationsCompareByValue()
        {
            Assert.Equal(StateReward("A", 2), StateReward("A", 2));
            Assert.NotEqual(StateReward("A", 2), StateReward("B", 2));
            Assert.NotEqual(StateReward("A", 2), StateReward("A", 3));
            // Objects that are equal must also give equal hash codes, which any dictionary or hash
            // set holding these configurations relies on.
            Assert.Equal(StateReward("A", 2).GetHashCode(), StateReward("A", 2).GetHashCode());

            Assert.Equal(new EventRewardConfiguration("E"), new EventRewardConfiguration("E"));
            Assert.NotEqual(new EventRewardConfiguration("E"), new EventRewardConfiguration("F"));
            // The explicit RewardBase type argument lets two different reward kinds be compared. A
            // shared name alone must not make them equal.
            Assert.NotEqual<RewardBase>(new EventRewardConfiguration("E"), StateReward("E", 2));

            Assert.Equal(new MtffFaultConfiguration("M"), new MtffFaultConfiguration("M"));
            Assert.NotEqual(new MtffFaultConfiguration("M"), new MtffFaultConfiguration("N"));
        }

        [Fact]
        public void SensitivityConfigurationIsReadAndComparedByParameterName()
        {
            SensitivityConfiguration first = new SensitivityConfiguration(new Dictionary<string, double> { { "a", 1 }, { "b", 2 } }) { Name = "S" };
            SensitivityConfiguration second = new SensitivityConfiguration() { Name = "S" };
            second["b"] = 2;
            second["a"] = 5;
            Assert.NotEqual(first, second);

            second["a"] = 1;
            Assert.Equal(first, second);
            Assert.Equal(1, second["a"]);
            Assert.Equal(new Dictionary<string, double> { { "b", 2 }, { "a", 1 } }, second.GetValues());
            // An unknown parameter name throws instead of giving a default value.
            Assert.Throws<ArgumentException>(() => second["missing"]);

            // The configuration name takes part in equality as well as the values.
            second.Name = "T";
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void NetParametersGiveTheirDefaults()
        {
            SensitivityNetParameterCollection parameters = new SensitivityNetParameterCollection();
            parameters.Add(new SensitivityNetParameter() { Name = "rate", DefaultValue = 0.5 });
            parameters.Add(new SensitivityNetParameter() { Name = "delay", DefaultValue = 3 });

            // Each parameter's DefaultValue is collected under its Name, here rate 0.5 and delay
            // 3.
            Assert.Equal(new Dictionary<string, double> { { "rate", 0.5 }, { "delay", 3 } }, parameters.GetDefaultValues());
        }
    }
}
