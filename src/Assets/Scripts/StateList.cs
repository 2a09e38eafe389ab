/*
 * Holds a saved state as key/value text pairs in the order they were added. The bool and int
 * overloads store text that the matching TryGet methods parse back.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ordered key/value list of a saved state. GSManager writes it as XML and reads it back.
/// </summary>
public class StateList : IEnumerable<KeyValuePair<string, string>>
{
	private List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

	public void Add(string key, string value)
	{
		// Add never checks for the key, so a key can appear twice; ChangeOrAdd and TryGetValue
		// then see only the first pair with it.
		items.Add(new KeyValuePair<string, string>(key, value));
	}

	public void Add(string key, bool value)
	{
		Add(key, value ? "true" : "false");
	}

	public void Add(string key, int value)
	{
		Add(key, value.ToString());
	}

	public void ChangeOrAdd(string key, string value)
	{
		int index = items.FindIndex(item => item.Key == key);
		if (index == -1)
		{
			Add(key, value);
		}
		else
		{
			// The pair is replaced at the same index, so the key keeps its place in the order.
			items[index] = new KeyValuePair<string, string>(key, value);
		}
	}

	public void ChangeOrAdd(string key, int value)
	{
		ChangeOrAdd(key, value.ToString());
	}

	public bool TryGetValue(string key, out string value)
	{
		int index = items.FindIndex(item => item.Key == key);
		value = index == -1 ? null : items[index].Value;
		return index != -1;
	}

	public bool TryGetBoolValue(string key, out bool value)
	{
		string text;
		value = false;
		// bool.TryParse also accepts "True" or " true ", so text written by hand can still be
		// read. A missing key and text that does not parse both give false with value left false.
		return TryGetValue(key, out text) && bool.TryParse(text, out value);
	}

	public bool TryGetIntValue(string key, out int value)
	{
		string text;
		value = 0;
		// When the key is missing or the text is not a number, value stays 0 and the result is
		// false.
		return TryGetValue(key, out text) && int.TryParse(text, out value);
	}

	public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
	{
		return items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
