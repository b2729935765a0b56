/*
 * Drives the property editors of places, transitions and arcs through EditorHost, which stands in
 * for a PropertyGrid. Each Edit call opens the editor named by the property's attribute and hands
 * its drop-down control to the lambda. The lambda sets the fields and clicks OK, and Edit then
 * stores the returned value on the object. The static import lets Find and Click be called
 * unqualified.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static PetriNetBase.Tests.EditorHost;

namespace PetriNetBase.Tests
{
    public class PropertyEditorTests
    {
        [Fact]
        public void CapacityAboveOneHundredAndUnlimitedCanBeEdited()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(0, 0));
            // 150, and later 2500, lie above one hundred, so the editor's numeric box must accept
            // them both on opening and on entry.
            place.Capacity = new CapacityInt(150);

            EditorHost host = new EditorHost(place, form =>
            {
                NumericUpDown capacity = Find<NumericUpDown>(form, "nudCapacity");
                Assert.Equal(150, capacity.Value);
                capacity.Value = 2500;
                Click(form, "btnOK");
            });
            // DropDownClosed is true only if the OK button asked the editor service to close the
            // drop-down.
            host.Edit("Capacity");
            Assert.True(host.DropDownClosed);
            Assert.Equal(2500, place.Capacity.Value);

            new EditorHost(place, form =>
            {
                // Checking Unlimited disables the numeric box, and the stored capacity becomes
                // unlimited.
                Find<CheckBox>(form, "cbUnlimited").Checked = true;
                Assert.False(Find<NumericUpDown>(form, "nudCapacity").Enabled);
                Click(form, "btnOK");
            }).Edit("Capacity");
            Assert.True(place.Capacity.IsUnlimited);
        }

        [Fact]
        public void ChosenDistributionTakesItsParameters()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Transition transition = net.AddTransition(new Point(0, 0), TransitionOrientation.Vertical);

            new EditorHost(transition, form =>
            {
                // The first parameter box starts disabled for a new transition. Choosing Normal
                // relabels that box and leaves OK disabled while the parameter boxes are empty.
                Assert.False(Find<TextBox>(form, "tbParam1").Enabled);
                Find<ComboBox>(form, "cbDistributions").SelectedItem = Distribution.DistributionType.Normal;
                Assert.Equal("expected value", Find<Label>(form, "lbParam1").Text);
                Assert.False(Find<Button>(form, "bOK").Enabled);
                Find<TextBox>(form, "tbParam1").Text = "10";
                Find<TextBox>(form, "tbParam2").Text = "2.5";
                Click(form, "bOK");
            }).Edit("Distrib");

            Assert.Equal(Distribution.DistributionType.Normal, transition.Distrib.Type);
            Assert.Equal(10, transition.Distrib.GetParam(1));
            Assert.Equal(2.5, transition.Distrib.GetParam(2));
            // A Normal distribution makes the transition timed.
            Assert.True(transition.IsTimed);

            // Reopening the editor shows the stored distribution and its parameters. Switching to
            // StdNormal disables the first parameter box again.
            new EditorHost(transition, form =>
            {
                ComboBox distributions = Find<ComboBox>(form, "cbDistributions");
                Assert.Equal(Distribution.DistributionType.Normal, distributions.SelectedItem);
                Assert.Equal("2.5", Find<TextBox>(form, "tbParam2").Text);
                distributions.SelectedItem = Distribution.DistributionType.StdNormal;
                Assert.False(Find<TextBox>(form, "tbParam1").Enabled);
                Click(form, "bOK");
            }).Edit("Distrib");
            Assert.Equal(Distribution.DistributionType.StdNormal, transition.Distrib.Type);
        }

        [Fact]
        public void ArcBendPointsAreAddedAndReordered()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(0, 0));
            Transition transition = net.AddTransition(new Point(100, 0), TransitionOrientation.Vertical);
            List<Point> points = new List<Point> { new Point(30, 30), new Point(60, 60) };
            Edge edge = net.AddEdge(place, transition, points);
            // Keeps a reference to the list as it was, so the test can check afterwards that
            // editing did not change it in place.
            List<Point> before = edge.Points;

            new EditorHost(edge, form =>
            {
                ListBox list = Find<ListBox>(form, "lbPointsListbox");
                Assert.Equal(2, list.Items.Count);
                // Moving the second point up swaps the two points. Add appends a point, here
                // (0,0), and OK stores the result.
                list.SelectedIndex = 1;
                Click(form, "btnUp");
                Click(form, "btnAdd");
                Click(form, "btnOk");
            }).Edit("Points");

            Assert.Equal(new[] { new Point(60, 60), new Point(30, 30), new Point(0, 0) }, edge.Points);
            // The earlier list still holds the original order, so the edit assigned a new list
            // rather than reordering the old one.
            Assert.Equal(new[] { new Point(30, 30), new Point(60, 60) }, before);
        }
    }
}
