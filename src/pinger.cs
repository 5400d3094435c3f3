/*
 * Data holders: HostInfo pairs a url with w, and LInfo lists HostInfo entries in s.
 */
using System.Collections.Generic;

public class HostInfo
{
	public string url;
	public int w;
}

public class LInfo
{
	public List<HostInfo> s;
}
