/*
 * Holds the link info for a finished node connection together with either a drop point or a
 * direction string, depending on the constructor used; the other value keeps its default, an empty
 * Point or null.
 */
using System;
using System.Drawing;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Аргументы для события завершения соединения узлов.
	/// </summary>
	internal class NodeLinkEventArgs : EventArgs
	{
		public NodeLinkEventArgs(LinkNodeInfo linkNodeInfo, Point location)
		{
			this.linkNodeInfo = linkNodeInfo;
			this.location = location;
		}

		public NodeLinkEventArgs(LinkNodeInfo linkNodeInfo, string direction)
		{
			this.linkNodeInfo = linkNodeInfo;
			this.direction = direction;
		}

		private LinkNodeInfo linkNodeInfo;

		public LinkNodeInfo LinkNodeInfo
		{
			get { return linkNodeInfo; }
		}

		private Point location;

		public Point Location
		{
			get { return location; }
		}

		private string direction;

		public string Direction
		{
			get { return direction; }
		}
	}
}
