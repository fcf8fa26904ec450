/*
 * Serializable list entry holding text and three flags. The constructors that take arguments
 * assign a new Guid and mirror it into GuidString, which XML skips.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Thing : Data
{
	public string Text;
	public bool Accepted;
	public bool Done;
	public bool Repeat;

	[XmlIgnore]
	public string GuidString;

	public Thing()
	{
	}

	public Thing(string text, bool accepted, bool done, bool repeat)
	{
		Text = text;
		Accepted = accepted;
		Done = done;
		Repeat = repeat;

		Guid = Guid.NewGuid();
		GuidString = Guid.ToString();
	}

	/// <summary>
	/// Copies the content but not the identity: the copy gets its own Guid.
	/// </summary>
	public Thing(Thing original)
	{
		Text = original.Text;
		Accepted = original.Accepted;
		Done = original.Done;
		Repeat = original.Repeat;

		Guid = Guid.NewGuid();
		GuidString = Guid.ToString();
	}
}
