/*
 * Carries the DesignBlock affected by an add or remove; construction rejects null, so handlers
 * always receive a block.
 */
using System;

namespace Special.Design
{
	public class ComponentServiceEventArgs
	{
		DesignBlock designBlock;
		public ComponentServiceEventArgs( DesignBlock designBlock )
		{
			if( designBlock == null )
				throw new ArgumentNullException("designBlock");

			this.designBlock = designBlock;
		}

		public DesignBlock DesignBlock
		{
			get 
			{
				return designBlock;
			}
		}
	}
}
