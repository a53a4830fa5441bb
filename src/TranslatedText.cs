/*
 * Declares one part of a partial class with an empty public parameterless constructor.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

public partial class TranslatedText
{
	/// <summary>
	/// Declaring this keeps a parameterless constructor even if another part adds constructors.
	/// </summary>
	public TranslatedText()
	{
	}
}
