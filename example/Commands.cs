/*
 * Turns each line from standard input into one action on the running scene: wait for time, press a
 * key, print the scene, or act on one object found by name. Run splits the line on spaces, takes
 * the first word as the command and looks up the second word as an object with Find. Click and
 * Show carry out the click and show commands. Output goes to the console. Run returns false only
 * for quit, which ends the input loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start's commands. An object is named as in the scene; NAME@k is the k-th active object of
/// that name (from 1), for the copies of a prefab.
/// </summary>
public static class Commands
{
	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Run(string line)
	{
		// RemoveEmptyEntries lets several spaces separate words, so "  click   OK " gives
		// ["click", "OK"].
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line does nothing but still returns true, so the caller still steps a frame.
		if (w.Length == 0) return true;
		GameObject go = w.Length > 1 ? Find(w[1]) : null;
		if (w[0] == "quit") return false;
		// The seconds are parsed with the invariant culture, so "wait 0.5" always reads the dot as
		// the decimal point.
		if (w[0] == "wait" && w.Length == 2) UnityHost.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
		else if (w[0] == "key" && w.Length == 2) UnityHost.PressKey(Enum.Parse<KeyCode>(w[1]));
		else if (w[0] == "show") Show();
		else if (w.Length < 2 || Array.IndexOf(new[] { "click", "send", "touch", "drag", "type" }, w[0]) < 0) Console.WriteLine("unknown command: " + line);
		else if (go == null) Console.WriteLine("no active object " + w[1]);
		else if (w[0] == "click") Click(go);
		else if (w[0] == "send" && w.Length >= 3) go.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out int n) ? n : (object)w[3]);
		else if (w[0] == "touch") go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		else if (w[0] == "drag" && w.Length == 4)
		{
			go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			// The mouse moves by the given x and y offsets between the down and drag messages, so
			// the drag handler sees the new position.
			UnityHost.MoveMouse(Input.mousePosition + new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0f));
			go.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
		}
		else if (w[0] == "type" && go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = string.Join(" ", w, 2, w.Length - 2);
		else Console.WriteLine("cannot " + line);
		return true;
	}

	public static GameObject Find(string name)
	{
		// NAME@k splits at the last '@', so "Unit@2" gives name "Unit" and k 2. An '@' at the
		// start, or a suffix that is not a number, keeps the whole name with k 1.
		int at = name.LastIndexOf('@'), k = 1;
		if (at > 0 && int.TryParse(name.Substring(at + 1), out k)) name = name.Substring(0, at);
		else k = 1;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.name == name && --k == 0) return t.gameObject;
		return null;
	}

	static void Click(GameObject go)
	{
		Button button = go.GetComponent<Button>();
		// The click goes straight to onClick, and only for an interactable Button.
		if (button == null) Console.WriteLine(go.name + " is not a button");
		else if (!button.interactable) Console.WriteLine(go.name + " is not interactable");
		else button.onClick.Invoke();
	}

	static void Show()
	{
		PlayManager play = UnityEngine.Object.FindObjectOfType(typeof(PlayManager)) as PlayManager;
		// Gold shows 0 when the scene has no PlayManager.
		Console.WriteLine("== scene " + SceneManager.GetActiveScene().name + ", gold " + (play != null ? play.m_gold : 0));
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			List<string> parts = new List<string>();
			// Line breaks are escaped so that each object stays on one output line.
			if (t.GetComponent<Text>() != null) parts.Add("\"" + t.GetComponent<Text>().text.Replace("\n", "\\n") + "\"");
			if (t.GetComponent<TextMesh>() != null) parts.Add("\"" + t.GetComponent<TextMesh>().text + "\"");
			if (t.GetComponent<InputField>() != null) parts.Add("input \"" + t.GetComponent<InputField>().text + "\"");
			if (t.GetComponent<Button>() != null) parts.Add(t.GetComponent<Button>().interactable ? "[button]" : "[button, not interactable]");
			// Objects with none of these components are left out.
			if (parts.Count > 0) Console.WriteLine("  " + t.name + " " + string.Join(" ", parts));
		}
	}
}
