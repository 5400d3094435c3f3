using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A setting given by curves alone.
/// </summary>
public class nfloat : IEnumerable
{
	public readonly List<Curve> Curves = new List<Curve>();

	public void Add(Curve curve)
	{
		Curves.Add(curve);
	}

	public IEnumerator GetEnumerator()
	{
		return Curves.GetEnumerator();
	}
}
