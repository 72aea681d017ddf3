using System.Collections.Generic;

namespace NSGiftSystem{
	/// <summary>
	/// 礼包系统
	/// 礼物点元素类
	/// </summary>
	internal class GiftNodeElem {
        
		/// <summary>
		/// Chance of entering this node.
		/// </summary>
		public float rate; //能否成功进入这个节点的几率
		/// <summary>
		/// Ids of the gifts offered at this node.
		/// </summary>
		public List<int> giftIDs;

		public GiftNodeElem(){

		}
	}
}
