using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
	public static class HtmlUtils
	{
		public static readonly Regex TagRegex = new Regex(@"<\s*(/?)\s*([a-zA-Z][a-zA-Z0-9]*)[^>]*>", RegexOptions.Compiled);

		private static readonly Regex ImgRegex = new Regex("<img[^>]+src\\s*=\\s*[\"']([^\"']+)[\"']", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly Regex LinkRegex = new Regex("<a[^>]+href\\s*=\\s*[\"']([^\"']+)[\"'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

		/// <summary>
		/// Removes all markup and decodes entities.
		/// </summary>
		public static string StripHtml(string html)
		{
			if (html == null) return null;
			return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty));
		}

		/// <summary>
		/// Removes the tags of the given name, keeping their content.
		/// </summary>
		public static string StripTag(string html, string tag)
		{
			if (html == null) return null;
			return Regex.Replace(html, "<\\s*/?\\s*" + Regex.Escape(tag) + "\\b[^>]*>", string.Empty, RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Removes every tag named in disallowed; when allowed has entries, every tag not named there
		/// goes too. The content of removed tags stays.
		/// </summary>
		public static string StripTagsExtension(string html, List<string> disallowed, List<string> allowed)
		{
			if (html == null) return null;
			return TagRegex.Replace(html, m =>
			{
				var name = m.Groups[2].Value.ToLowerInvariant();
				if (disallowed != null && disallowed.Any(t => t.Equals(name, StringComparison.OrdinalIgnoreCase)))
					return string.Empty;
				if (allowed != null && allowed.Count > 0 && !allowed.Any(t => t.Equals(name, StringComparison.OrdinalIgnoreCase)))
					return string.Empty;
				return m.Value;
			});
		}

		/// <summary>
		/// Plain text of an HTML fragment: line breaks for br, p, div and li, no markup, decoded entities.
		/// </summary>
		public static string ToPlainText(string html)
		{
			if (html == null) return null;
			var text = Regex.Replace(html, @"<\s*(br|/p|/div|/li|/h\d)\s*/?>", "\n", RegexOptions.IgnoreCase);
			text = StripHtml(text);
			text = Regex.Replace(text, "[ \t]+", " ");
			return Regex.Replace(text, @"\s*\n\s*", "\n").Trim();
		}

		/// <summary>
		/// Closes the tags left open and drops closing tags that close nothing, so the fragment is
		/// well formed.
		/// </summary>
		public static string TidyHtml(string html)
		{
			if (html == null) return null;
			var voidTags = new HashSet<string> { "br", "hr", "img", "input", "meta", "link", "col", "area", "base", "wbr", "source" };
			var open = new Stack<string>();
			var result = TagRegex.Replace(html, m =>
			{
				var name = m.Groups[2].Value.ToLowerInvariant();
				if (voidTags.Contains(name) || m.Value.EndsWith("/>"))
					return m.Value;
				if (m.Groups[1].Value != "/")
				{
					open.Push(name);
					return m.Value;
				}
				if (!open.Contains(name))
					return string.Empty;
				var closing = new StringBuilder();
				while (open.Count > 0)
				{
					var top = open.Pop();
					if (top == name) break;
					closing.Append("</").Append(top).Append('>');
				}
				return closing + m.Value;
			});
			while (open.Count > 0)
				result += "</" + open.Pop() + ">";
			return result;
		}

		/// <summary>
		/// The characters a URL-encoded form value may not carry after encoding, written as their
		/// percent form.
		/// </summary>
		public static string FixEncode(string encoded)
		{
			if (encoded == null) return null;
			return encoded.Replace("+", "%20").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("!", "%21").Replace("*", "%2A");
		}

		/// <summary>
		/// Removes control characters except tab and line breaks.
		/// </summary>
		public static string StripControlCharacters(string text)
		{
			if (text == null) return null;
			return new string(text.Where(c => !char.IsControl(c) || c == '\t' || c == '\r' || c == '\n').ToArray());
		}

		/// <summary>
		/// The content of the body element, or the whole text when it has none.
		/// </summary>
		public static string ExtractBody(this string html)
		{
			var match = html == null ? null : Regex.Match(html, @"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			return match != null && match.Success ? match.Groups[1].Value : html;
		}

		public static List<string> ExtractImgSources(string html)
		{
			return html == null ? new List<string>() : ImgRegex.Matches(html).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
		}

		public static List<HtmlLink> ExtractHtmlLinks(string html)
		{
			return html == null ? new List<HtmlLink>() : LinkRegex.Matches(html).Cast<Match>()
				.Select(m => new HtmlLink { Url = m.Groups[1].Value, Name = StripHtml(m.Groups[2].Value).Trim() }).ToList();
		}

		/// <summary>
		/// Whether the URL answers without an HTTP error. With head only a HEAD request is sent.
		/// </summary>
		public static bool checkURL(string url, bool head)
		{
			try
			{
				var request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = head ? "HEAD" : "GET";
				request.Timeout = 15000;
				request.Proxy = ProxyUtils.DefaultProxy ?? request.Proxy;
				using (var response = (HttpWebResponse)request.GetResponse())
					return (int)response.StatusCode < 400;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Loads the page and tells whether a JTL shop made it (its generator names JTL-Shop).
		/// </summary>
		public static bool isJtlProductPage(string url)
		{
			try
			{
				using (var client = new WebClient { Proxy = ProxyUtils.DefaultProxy ?? WebRequest.DefaultWebProxy })
					return client.DownloadString(url).IndexOf("JTL-Shop", StringComparison.OrdinalIgnoreCase) >= 0;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
