/*
 * Drives the coloured-net editing dialogs through EditorHost. Each WhenShown handler is set up
 * before the click or Edit call that opens that dialog; it fills in controls by name and presses a
 * button, and the test then checks what reached the net. Covers the token type and variable
 * editors, the initial-token picker of a coloured place and the type converter of a place's token
 * type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PetriNetBase.CPN;
using Xunit;
using static PetriNetBase.Tests.EditorHost;

namespace PetriNetBase.Tests
{
    public class ColouredDialogTests
    {
        [Fact]
        public void SingleAndProductTokenTypesAreAddedAndEdited()
        {
            PetriNet net = new PetriNet("n0", "Net");

            WhenShown<ColouredTokenTypesCollectionEditorForm>(types =>
            {
                WhenShown<FormSingleTokenTypeEditor>(single =>
                {
                    // OK stays disabled while the short name is empty, and again while the minimum
                    // 3 is above the maximum 2.
                    Find<TextBox>(single, "tbLongName").Text = "Colour";
                    Find<NumericUpDown>(single, "nudMaxValue").Value = 2;
                    Assert.False(Find<Button>(single, "btnOK").Enabled);
                    Find<TextBox>(single, "tbShortName").Text = "col";
                    Find<NumericUpDown>(single, "nudMinValue").Value = 3;
                    Assert.False(Find<Button>(single, "btnOK").Enabled);
                    // With the range 0..2 and three names the type is valid, so OK closes the
                    // editor.
                    Find<NumericUpDown>(single, "nudMinValue").Value = 0;
                    Find<TextBox>(single, "tbValueNames").Lines = new[] { "red", "green", "blue" };
                    Click(single, "btnOK");
                });
                // Adding a type is expected to put exactly one entry in the single type list.
                Click(types, "btnAddNewSingleType");
                Assert.Single(Find<ListBox>(types, "lbSingleTypes").Items);

                Find<ListBox>(types, "lbSingleTypes").SelectedIndex = 0;
                // The edit dialog opens with the stored names; the new range 5..8 has four values
                // but only three name lines.
                WhenShown<FormSingleTokenTypeEditor>(single =>
                {
                    Assert.Equal(new[] { "red", "green", "blue" }, Find<TextBox>(single, "tbValueNames").Lines);
                    Find<NumericUpDown>(single, "nudMinValue").Value = 5;
                    Find<NumericUpDown>(single, "nudMaxValue").Value = 8;
                    // The empty middle line and the missing fourth name are expected to show as
                    // plain numbers, giving cyan, 6, magenta, 8 for the values 5 to 8.
                    Find<TextBox>(single, "tbValueNames").Lines = new[] { "cyan", "", "magenta" };
                    Find<CheckBox>(single, "cbOrdered").Checked = false;
                    Click(single, "btnOK");
                });
                Click(types, "btnEditSingle");

                // A product type with two added dimensions; the test expects the edited Colour
                // type as its dimension 1.
                WhenShown<FormDescartesTokenTypeEditor>(product =>
                {
                    Find<TextBox>(product, "tbLongName").Text = "Pair";
                    Find<TextBox>(product, "tbShortName").Text = "pair";
                    Click(product, "btnAddDimension");
                    Click(product, "btnAddDimension");
                    Click(product, "btnOK");
                });
                Click(types, "btnAddNewComplexType");
                Click(types, "btnOK");
            });
            // Edit on the ColouredTokenTypes property opens the collection form whose handler is
            // set up above.
            new EditorHost(net).Edit("ColouredTokenTypes");

            ColouredSingleTokenType colour = net.ColouredNetData.GetSingleTokenTypeByShortName("col");
            Assert.Equal("Colour", colour.LongName);
            Assert.Equal(5, colour.MinValue);
            Assert.Equal(8, colour.MaxValue);
            Assert.Equal(new[] { "cyan", "6", "magenta", "8" }, Enumerable.Range(5, 4).Select(v => colour[v]));
            Assert.False(colour.Ordered);
            ColouredDescartesTokenType pair = net.ColouredNetData.GetComplexTokenTypeByShortName("pair");
            Assert.Equal(2, pair.Dimension);
            Assert.Same(colour, pair[1]);
        }

        [Fact]
        public void VariablesAreAddedAndEdited()
        {
            PetriNet net = ColouredNetTests.DeclaredNet();
            // Index 1 is removed before index 0 so that the second index still names an existing
            // variable.
            net.ColouredNetData.RemoveVariable(net.Variables[1]);
            net.ColouredNetData.RemoveVariable(net.Variables[0]);
            ColouredSingleTokenType number = net.ColouredNetData.GetSingleTokenTypeByShortName("num");

            WhenShown<VariablesEditorForm>(variables =>
            {
                WhenShown<FormVariableEditor>(variable =>
                {
                    Find<TextBox>(variable, "tbName").Text = "k";
                    // A name alone leaves OK disabled until a type is picked, since
                    // FormVariableEditor requires both.
                    Assert.False(Find<Button>(variable, "btnOK").Enabled);
                    Find<ComboBox>(variable, "cbType").SelectedItem = number;
                    Click(variable, "btnOK");
                });
                Click(variables, "btnAddNewType");

                Find<ListBox>(variables, "lbVariables").SelectedIndex = 0;
                WhenShown<FormVariableEditor>(variable =>
                {
                    // Editing shows the stored name and the very same type object, which the form
                    // selects from among the net's types.
                    Assert.Equal("k", Find<TextBox>(variable, "tbName").Text);
                    Assert.Same(number, Find<ComboBox>(variable, "cbType").SelectedItem);
                    Find<TextBox>(variable, "tbName").Text = "m";
                    Click(variable, "btnOK");
                });
                Click(variables, "btnEdit");
                // The list shows each variable as its name, a colon and the long name of its type.
                Assert.Equal("m : Number", Find<ListBox>(variables, "lbVariables").Items[0].ToString());
                Click(variables, "btnOK");
            });
            // The editor is expected to return the net's own variable list, not a copy.
            Assert.Same(net.Variables, new EditorHost(net).Edit("Variables"));

            Assert.Equal(new[] { "m" }, net.Variables.Select(v => v.Name));
            Assert.Same(number, net.Variables[0].Type);
        }

        [Fact]
        public void PlaceInitialTokensArePickedFromItsColourSet()
        {
            PetriNet net = ColouredNetTests.DeclaredNet();
            ColouredPlace place = ColouredNetTests.Place(net, 0, "col", "1`green");

            WhenShown<ColouredTokensEditorForm>(tokens =>
            {
                // The left list holds the colour set of the place's type, in value order.
                ListBox domain = Find<ListBox>(tokens, "lbTokensInTokenType");
                Assert.Equal(new[] { "red", "green", "blue" }, domain.Items.Cast<object>().Select(i => i.ToString()));
                // Red and blue are added once, then blue alone is added again, giving one red and
                // two blue.
                domain.SetSelected(0, true);
                domain.SetSelected(2, true);
                Click(tokens, "btnAddOne");
                domain.SetSelected(0, false);
                Click(tokens, "btnAddOne");

                ListBox onPlace = Find<ListBox>(tokens, "lbTokensOnPlace");
                onPlace.SetSelected(0, true);
                Click(tokens, "btnRemoveAll");
                // The test expects the place list to still read 1`red and 2`blue after the
                // remove-all click with the first entry selected.
                Assert.Equal(new[] { "1`red", "2`blue" }, onPlace.Items.Cast<object>().Select(i => i.ToString()));
                tokens.Close();
            });
            new EditorHost(place).Edit("InitialTokensString");

            // After the form closes, the place's inscription joins the entries with ++, and Reset
            // then loads the 1 + 2 = 3 tokens.
            Assert.Equal("1`red++2`blue", place.InitialTokensString);
            place.Reset();
            Assert.Equal(3, place.Tokens.ElementCount);

            // With two places in the context, the editor is expected to hand back the value it was
            // given.
            EditorHost severalPlaces = new EditorHost(new object[] { place, ColouredNetTests.Place(net, 50, "col", "") });
            Assert.Equal("1`red", new ColouredTokensOnAPlaceEditor().EditValue(severalPlaces, severalPlaces, "1`red"));
        }

        [Fact]
        public void PlaceTokenTypeIsPickedByName()
        {
            PetriNet net = ColouredNetTests.DeclaredNet();
            ColouredPlace place = net.AddColouredPlace(new Point(0, 0));
            PropertyDescriptor property = TypeDescriptor.GetProperties(place)["TokenType"];
            EditorHost context = new EditorHost(place);

            // The converter lists every complex type by long name, the single types Colour and
            // Number included.
            Assert.Equal(new[] { "Colour", "Number", "Pair" },
                property.Converter.GetStandardValues(context).Cast<ColouredDescartesTokenType>().Select(t => t.LongName));
            // Converting a long name gives the net's own type object; an unknown name throws
            // NotSupportedException.
            property.SetValue(place, property.Converter.ConvertFrom(context, null, "Pair"));
            Assert.Same(net.ColouredNetData.GetComplexTokenTypeByShortName("pair"), place.TokenType);
            Assert.Throws<NotSupportedException>(() => property.Converter.ConvertFrom(context, null, "Unknown"));
        }
    }
}
