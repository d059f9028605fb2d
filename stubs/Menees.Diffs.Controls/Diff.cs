// Stand-in for the customised Menees.Diffs.Controls / Diff.Net diff control: the two texts side by side, lines that
// differ coloured (a longest-common-subsequence line diff), the left text editable; Save hands it to the IToSave the
// caller gave. Only the members the configuration designer (073's CompareConfigForm) calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Menees.Diffs.Controls
{
	/// <summary>What the diff form does with the edited text when the user saves it.</summary>
	public interface IToSave
	{
		void Save(string text);
	}

	/// <summary>Saves the text back into a tree node's object.</summary>
	public class ToSaveNode : IToSave
	{
		readonly object node;
		readonly Action<object, string> save;
		public ToSaveNode(object node, Action<object, string> save) { this.node = node; this.save = save; }
		public void Save(string text) { save(node, text); }
	}

	/// <summary>Saves the text back into one property.</summary>
	public class ToSaveProps : IToSave
	{
		readonly PropertyDescriptor property;
		readonly Action<PropertyDescriptor, string> save;
		public ToSaveProps(PropertyDescriptor property, Action<PropertyDescriptor, string> save) { this.property = property; this.save = save; }
		public void Save(string text) { save(property, text); }
	}
}

namespace Diff.Net
{
	using Menees.Diffs.Controls;

	public enum CompareType { Line, Char, Xml }
	public enum DiffType { Text, File, Directory }

	public static class Options
	{
		public static CompareType CompareType { get; set; }
	}

	public class ShowDiffArgs
	{
		public ShowDiffArgs(string itemA, string itemB, DiffType diffType, IToSave toSave)
		{
			A = itemA; B = itemB; DiffType = diffType; ToSave = toSave;
		}
		public string A { get; private set; }
		public string B { get; private set; }
		public DiffType DiffType { get; private set; }
		public IToSave ToSave { get; private set; }
	}

	/// <summary>Shows the wait cursor on a control while it lives.</summary>
	public sealed class WaitCursor : IDisposable
	{
		readonly Control control;
		readonly Cursor old;
		public WaitCursor(Control control) { this.control = control; old = control.Cursor; control.Cursor = Cursors.WaitCursor; }
		public void Dispose() { control.Cursor = old; }
	}

	/// <summary>The two texts side by side with their differing lines (or characters) marked.</summary>
	public class FileDiffForm : Form
	{
		readonly RichTextBox left = new RichTextBox { Dock = DockStyle.Fill, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
		readonly RichTextBox right = new RichTextBox { Dock = DockStyle.Fill, WordWrap = false, ReadOnly = true, Font = new Font(FontFamily.GenericMonospace, 9) };
		readonly Button save = new Button { Text = "Save", Dock = DockStyle.Bottom };
		IToSave toSave;

		public FileDiffForm()
		{
			var split = new SplitContainer { Dock = DockStyle.Fill };
			split.Panel1.Controls.Add(left);
			split.Panel2.Controls.Add(right);
			Controls.Add(split);
			Controls.Add(save);
			save.Click += (s, e) => { if (toSave != null) toSave.Save(left.Text); };
			Size = new Size(800, 600);
		}

		/// <summary>The number of lines (or characters) the last comparison found different on either side.</summary>
		public int DifferenceCount { get; private set; }

		public void ShowDifferences(ShowDiffArgs args)
		{
			toSave = args.ToSave;
			save.Enabled = toSave != null;
			bool chars = Options.CompareType == CompareType.Char;
			string[] a = Split(args.A, chars), b = Split(args.B, chars);
			bool[] sameA, sameB;
			Match(a, b, out sameA, out sameB);
			DifferenceCount = Fill(left, a, sameA, chars) + Fill(right, b, sameB, chars);
			if (!Visible && TopLevel == false) Show();
		}

		static string[] Split(string text, bool chars)
		{
			text = text ?? "";
			if (chars)
			{
				var c = new string[text.Length];
				for (int i = 0; i < text.Length; i++) c[i] = text[i].ToString();
				return c;
			}
			return text.Replace("\r\n", "\n").Split('\n');
		}

		/// <summary>Marks the items of each side that belong to a longest common subsequence of the two.</summary>
		static void Match(string[] a, string[] b, out bool[] sameA, out bool[] sameB)
		{
			int[,] len = new int[a.Length + 1, b.Length + 1];
			for (int i = a.Length - 1; i >= 0; i--)
				for (int j = b.Length - 1; j >= 0; j--)
					len[i, j] = a[i] == b[j] ? len[i + 1, j + 1] + 1 : Math.Max(len[i + 1, j], len[i, j + 1]);
			sameA = new bool[a.Length];
			sameB = new bool[b.Length];
			for (int i = 0, j = 0; i < a.Length && j < b.Length;)
			{
				if (a[i] == b[j]) { sameA[i++] = true; sameB[j++] = true; }
				else if (len[i + 1, j] >= len[i, j + 1]) i++;
				else j++;
			}
		}

		static int Fill(RichTextBox box, string[] items, bool[] same, bool chars)
		{
			box.Clear();
			int differing = 0;
			for (int i = 0; i < items.Length; i++)
			{
				box.SelectionStart = box.TextLength;
				box.SelectionBackColor = same[i] ? box.BackColor : Color.MistyRose;
				box.AppendText(items[i] + (chars || i == items.Length - 1 ? "" : "\n"));
				if (!same[i]) differing++;
			}
			return differing;
		}
	}
}
