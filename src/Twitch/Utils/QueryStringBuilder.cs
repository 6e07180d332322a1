/*
 * Collects query parameters in insertion order, allowing repeated keys, and joins them as escaped
 * key=value pairs separated by "&".
 */
namespace Twitch.Utils;

using System;
using System.Collections.Generic;
using System.Linq;

internal class QueryStringBuilder
{
    private readonly List<(string Key, string Value)> _params = [];

    public int Count => _params.Count;

    public void Add(string key, string value)
    {
        _params.Add((key, value));
    }

    public override string ToString()
    {
        // With no parameters this returns an empty string.
        return string.Join("&", _params.Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));
    }
}
