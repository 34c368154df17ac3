using System;
using System.Reflection;

/// <summary>
/// Gives an enum member the text the game matches on (a file or config key), which may differ
/// from the member's name.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumDescAttribute : Attribute
{
	public string Desc{ get; private set; }

	public EnumDescAttribute(string pDesc)
	{
		Desc = pDesc;
	}

	/// <summary>
	/// The member's description, or its name when it has none.
	/// </summary>
	public static string GetDesc(Enum pValue)
	{
		FieldInfo _field = pValue.GetType ().GetField (pValue.ToString ());
		EnumDescAttribute _attribute = _field == null ? null : (EnumDescAttribute)GetCustomAttribute (_field, typeof(EnumDescAttribute));
		return _attribute == null ? pValue.ToString () : _attribute.Desc;
	}
}
