namespace PetriNetBase.CPN {
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Drawing;
	using System.Linq;
	using System.Xml;

	using PetriNetBase.CPN.Binding;
	using PetriNetBase.PNException;

	/// <summary>
	/// Holds the variables, single types and complex types of one net. Names are unique within each
	/// list, and each single type's DescartesType is also kept in the complex list.
	/// </summary>
	[Serializable]
	public class ColouredNetData {
		#region Members

		private PetriNet petriNet;

		/// <summary>
		/// Contains all variables of the CPN.
		/// </summary>
		private List<Variable> variables = new List<Variable>();

		/// <summary>
		/// Contains all coloured token types.
		/// </summary>
		private List<ColouredSingleTokenType> singleTokenTypes = new List<ColouredSingleTokenType>();

		/// <summary>
		/// Contains all complex coloured token types.
		/// </summary>
		private List<ColouredDescartesTokenType> complexTokenTypes = new List<ColouredDescartesTokenType>();

		#endregion

		/// <summary>
		/// Create empty coloured net data structure.
		/// </summary>
		public ColouredNetData(PetriNet pn) {
			this.petriNet = pn;
		}

		/// <summary>
		/// Creates a new coloured net data instance by reading colour information from the given .pnml XML.
		/// </summary>
		public ColouredNetData(PetriNet pn, XmlNode xmlnode) {
			this.petriNet = pn;
			
			//Read single token types from XML
			foreach (XmlNode node in xmlnode.SelectNodes("structure/declarations/namedsort")) {
				// Every single type is read in a full pass first, because complex types and
				// variables look up single types by short name. A productsort could appear before
				// the enumeration it uses.
				if (node["cyclicenumeration"] != null) {
					CreateSingleTokenTypeFromXml(node);
				}
			}

			//Now read complex types
			foreach (XmlNode node in xmlnode.SelectNodes("structure/declarations/namedsort")) {
				if (node["productsort"] != null) {
					CreateDescartesTokenTypeFromXml(node);
				}
			}

			//Read variables
			foreach (XmlNode node in xmlnode.SelectNodes("structure/declarations/variabledecl")) {
				// Variables are read last because they reference single types.
				CreateVariableFromXml(node);
			}
		}

		private void CreateVariableFromXml(XmlNode xmlnode) {
			string shortName = xmlnode.Attributes["id"].InnerText;
			string singleTokenTypeShortName = xmlnode["usersort"].Attributes["declaration"].InnerText;
			ColouredSingleTokenType type = GetSingleTokenTypeByShortName(singleTokenTypeShortName);
			if (type != null) {
				Variable newVariable = new Variable(shortName, type);
				// The result is ignored, so a variable with a duplicate name is silently dropped.
				AddVariable(newVariable);
			}
			else {
				throw new NullReferenceException("Unknown variable.");
			}
		}

		private void CreateDescartesTokenTypeFromXml(XmlNode xmlnode) {
			//The ID is the short name.
			//The name tag value is the long name.
			string shortName = xmlnode.Attributes["id"].InnerText;
			string longName = xmlnode.Attributes["name"].InnerText;
			ColouredDescartesTokenType new_type = new ColouredDescartesTokenType();
			new_type.ShortName=shortName;
			new_type.LongName=longName;

			//The productsort tag describes the one listed types.
			foreach (XmlNode node in xmlnode["productsort"].GetElementsByTagName("usersort")) {
				ColouredSingleTokenType singleType = GetSingleTokenTypeByShortName(node.Attributes["declaration"].InnerText);
				if (singleType != null) {
					new_type.AddDimension(singleType);
				}
				else {
					throw new NullReferenceException("Unknown variable.");
				}
			}

			//If we have tool specific data, read the colour from it
			Color complexColor = new_type.Color;
			// The default colour stays when the tool-specific block, its graphics/fill node or a
			// parsable colour is absent.
			XmlNode toolspecificNode = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
			if (toolspecificNode!=null) {
				try {
					complexColor = ColorTranslator.FromHtml(toolspecificNode.SelectSingleNode("graphics/fill").Attributes["color"].InnerText);
				}
				catch {
					//This catch just suppresses the nullreference for older files.
				}
			}

			new_type.Color=complexColor;

			// No usersort elements gives dimension 0 and throws. A clashing name returns false and
			// the type is silently dropped.
			AddComplexTokenType(new_type);
		}

		private void CreateSingleTokenTypeFromXml(XmlNode xmlnode) {
			string shortName = "";
			string longName = "";

			try {
				shortName=xmlnode.Attributes["id"].InnerText;
			}
			catch (NullReferenceException) {
				throw new PNInvalidArgumentException(-1, string.Format("The id of a token type is unknown. XML: {0}", xmlnode.OuterXml));
			}
			try {
				longName=xmlnode.Attributes["name"].InnerText;
			}
			catch (NullReferenceException) {
				throw new PNInvalidArgumentException(-1, string.Format("The name of a token type is unknown. Token type id: {0}", shortName));
			}

			// -1 marks an unset bound. For example, ids 3, 1 and 2 give min 1 and max 3. With no
			// feconstant, both stay -1.
			int max = -1;
			int min = -1;
			foreach (XmlNode child in xmlnode["cyclicenumeration"].GetElementsByTagName("feconstant")) {
				// int.Parse throws FormatException when an id is not numeric.
				int value = int.Parse(child.Attributes["id"].InnerText);
				if (min == -1 || min > value) {
					min=value;
				}
				if (max == -1 || max < value) {
					max=value;
				}
			}

			ColouredSingleTokenType new_type = new ColouredSingleTokenType(min, max);

			//Check if we have any extended tool specific data available
			bool ordered = true;
			Color newcolor = new_type.Color;
			XmlNode toolspecificNode = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
			if (toolspecificNode != null) {
				// Each field has its own try, so a missing order entry does not lose the colour.
				try {
					ordered = bool.Parse(toolspecificNode.SelectSingleNode("order").Attributes["ordered"].InnerText);
				}
				catch {
					//Can't really catch an exception here, because PetriLab generates such ToolSpecific blocks
				}
				try {
					newcolor = ColorTranslator.FromHtml(toolspecificNode.SelectSingleNode("graphics/fill").Attributes["color"].InnerText);
				}
				catch {
					//This catch just suppresses the nullreference for older files.
				}
			}

			new_type.ShortName=shortName;
			new_type.LongName = longName;
			new_type.Ordered=ordered;
			new_type.Color = newcolor;

			//Save all value names
			foreach (XmlNode child in xmlnode["cyclicenumeration"].GetElementsByTagName("feconstant")) {
				int id = int.Parse(child.Attributes["id"].InnerText);
				string iname = child.Attributes["name"].InnerText;
				new_type[id]=iname;
			}

			//Now add the new type to the datastructure.
			AddSingleTokenType(new_type);

		}

		#region Properties

		/// <summary>
		/// Gets a collection of all variables declared.
		/// </summary>
		public List<Variable> Variables {
			get {
				return variables;
			}
		}

		/// <summary>
		/// Adds a new variable to the collection.
		/// <param name="newVariable">Variable to be added.</param>
		/// <returns>True, if the new variable was successfully added, false otherwise, i.e. the name was already given to another variable.</returns>
		/// </summary>
		public bool AddVariable(Variable newVariable) {
			foreach (Variable existingType in variables) {
				// Names are compared with ordinal, case-sensitive ==.
				if (existingType.Name == newVariable.Name) {
					return false;
				}
			}

			variables.Add(newVariable);

			return true;
		}

		/// <summary>
		/// Gets a collection of all single token types.
		/// </summary>
		public ReadOnlyCollection<ColouredSingleTokenType> SingleTokenTypes {
			get {
				// The wrapper shows later changes to the list but prevents callers from adding or
				// removing types.
				return singleTokenTypes.AsReadOnly();
			}
		}

		/// <summary>
		/// Returns a coloured token type by its short name or null if this coloured token was not found.
		/// </summary>
		public ColouredSingleTokenType GetSingleTokenTypeByShortName (string shortName) {
			return singleTokenTypes.Where(x => x.ShortName==shortName).FirstOrDefault();
		}

		/// <summary>
		/// Returns a complex coloured token type by its short name or null if this complex coloured token type was not found.
		/// </summary>
		public ColouredDescartesTokenType GetComplexTokenTypeByShortName (string shortName) {
			return complexTokenTypes.Where(x => x.ShortName==shortName).FirstOrDefault();
		}

		/// <summary>
		/// Gets a collection of all Cartesian token types.
		/// </summary>
		public ReadOnlyCollection<ColouredDescartesTokenType> ComplexTokenTypes {
			get {
				return complexTokenTypes.AsReadOnly();
			}
		}

		/// <summary>
		/// Adds a new single token type to the collection.
		/// <param name="newTokenType">Type to be added.</param>
		/// <returns>True, if the new type was successfully added, false otherwise, i.e. the name was already given to another type.</returns>
		/// </summary>
		public bool AddSingleTokenType (ColouredSingleTokenType newTokenType) {
			foreach (ColouredSingleTokenType existingType in singleTokenTypes) {
				// A clash on either the long or the short name rejects the type.
				if (existingType.LongName == newTokenType.LongName || existingType.ShortName == newTokenType.ShortName) {
					return false;
				}
			}

			singleTokenTypes.Add(newTokenType);
			// The result is ignored. If a complex type already has the same names, the single type
			// is stored but its DescartesType is not.
			AddComplexTokenType(newTokenType.DescartesType);
			return true;
		}

		/// <summary>
		/// Adds a new complex token type to the collection.
		/// <param name="newTokenType">Type to be added.</param>
		/// <returns>True, if the new type was successfully added, false otherwise, i.e. the name was already given to another type.</returns>
		/// </summary>
		public bool AddComplexTokenType (ColouredDescartesTokenType newTokenType) {
			// A dimension below 1 throws instead of returning false.
			if (newTokenType.Dimension < 1) {
				throw new PNInvalidArgumentException(162, "Invalid new complex token type: dimension is less than 1.");
			}
			foreach (ColouredDescartesTokenType existingType in complexTokenTypes) {
				if (existingType.LongName == newTokenType.LongName || existingType.ShortName == newTokenType.ShortName) {
					return false;
				}
			}

			complexTokenTypes.Add(newTokenType);
			return true;
		}

		/// <summary>
		/// Removes a single token type from the collection. Removes all Cartesian token types that use this type.
		/// Removes all variables of this type; sets the type of places that use removed types to null.
		/// </summary>
		/// <param name="colouredTokenType">Type to remove.</param>
		public void RemoveSingleTokenType (ColouredSingleTokenType colouredTokenType) {
			singleTokenTypes.Remove(colouredTokenType);
			RemoveComplexTokenType(colouredTokenType.DescartesType);
			RemoveVariablesByType(colouredTokenType);

			// Matches are collected first, because removing from complexTokenTypes while
			// enumerating it would throw InvalidOperationException.
			ICollection<ColouredDescartesTokenType> complexTypesToDelete = new HashSet<ColouredDescartesTokenType>();
			foreach (ColouredDescartesTokenType ctype in complexTokenTypes) {
				for (int i = 0; i < ctype.Dimension; ++i) {
					if (ctype[i].Equals(colouredTokenType)) {
						complexTypesToDelete.Add(ctype);
						break;
					}
				}
			}
			foreach (ColouredDescartesTokenType type in complexTypesToDelete) {
				RemoveComplexTokenType(type);
			}

			// The set then covers every removed type, so any place using one ends with a null
			// type.
			complexTypesToDelete.Add(colouredTokenType.DescartesType);
			CleanUpPetriNet(complexTypesToDelete);
		}

		/// <summary>
		/// Sets the token type of places in the petriNet that are using the complex token types to delete to null.
		/// </summary>
		private void CleanUpPetriNet (ICollection<ColouredDescartesTokenType> complexTypesToDelete) {
			foreach (var cplace in petriNet.GetColouredPlaces()) {
				// Places with no type are skipped because the set holds no null.
				if (complexTypesToDelete.Contains(cplace.TokenType)) {
					cplace.TokenType=null;
				}
			}
		}

		/// <summary>
		/// Sets the token type of places in the petriNet that are using the complex token type to delete to null.
		/// </summary>
		private void CleanUpPetriNet (ColouredDescartesTokenType tokenTypeToDelete) {
			foreach (var cplace in petriNet.GetColouredPlaces()) {
				// Equals is called on the removed type, so a null place type simply does not
				// match.
				if (tokenTypeToDelete.Equals(cplace.TokenType)) {
					cplace.TokenType=null;
				}
			}
		}

		/// <summary>
		/// Removes Cartesian token type from the collection.
		/// Sets the type of all places with this Cartesian type to null.
		/// </summary>
		/// <param name="colouredTokenType">Type to remove.</param>
		public void RemoveComplexTokenType (ColouredDescartesTokenType colouredTokenType) {
			complexTokenTypes.Remove(colouredTokenType);
			CleanUpPetriNet(colouredTokenType);
		}

		private void RemoveVariablesByType (ColouredSingleTokenType tokenType) {
			variables.RemoveAll(x => x.Type.Equals(tokenType));
		}

		/// <summary>
		/// Removes specified variable.
		/// </summary>
		public void RemoveVariable (Variable variable) {
			variables.Remove(variable);
		}

		/// <summary>
		/// Each variable is associated with a valuation that assigns a value to the variable.
		/// This erases all existing values from all variables.
		/// </summary>
		public void ResetAllVariables() {
			foreach (Variable variable in variables) {
				variable.Reset();
			}
		}

		#endregion
	}
}
