/*
 * Groups a Unity touch with a moved flag and a list of colliders.
 */
using UnityEngine;
using System.Collections;

public class Finger 
{
	public Touch touch;
	public bool moved;
	public ArrayList colliders = new ArrayList();
}
