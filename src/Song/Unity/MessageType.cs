namespace Song.Unity
{
	/// <summary>
	/// Message type keys for MessageCenter. Each value equals the constant's own name.
	/// </summary>
	public class MessageType
	{
		// msgType: update_endless_b_progress
		//  msgName: progress  
		public const string update_endless_b_progress = "update_endless_b_progress";
		// msgType: EndlessB_Win
		public const string EndlessB_Win = "EndlessB_Win";
	}
}
