/*
 * An interface whose one method is given a position as a Vector3, named for the ninja.
 */
using UnityEngine;

public interface IAttract {
	void Attract(Vector3 ninjaPosition);
}
