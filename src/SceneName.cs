/*
 * Names the five scenes as read-only strings, so callers share one spelling for each.
 */
using UnityEngine;

public static class SceneName {
	public static readonly string title = "Title";
	public static readonly string story = "Story";
	public static readonly string worldMap = "WorldMap";
	public static readonly string battle = "Battle";
	public static readonly string result = "Result";
}
