// Stand-in for the six-sided dice asset: reads the number on the face that points along +z, into
// the board. Opposite faces add up to 7.
using UnityEngine;

public class Die_d6 : MonoBehaviour
{
	static readonly Vector3[] ejes = { new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1), new Vector3(0, 0, -1), new Vector3(0, -1, 0), new Vector3(-1, 0, 0) };

	/// <summary>
	/// 0 while no face lies flat.
	/// </summary>
	public int value
	{
		get
		{
			for (int i = 0; i < ejes.Length; i++)
			{
				if ((transform.rotation * ejes[i]).z > 0.99f)
				{
					return i + 1;
				}
			}
			return 0;
		}
	}
}
