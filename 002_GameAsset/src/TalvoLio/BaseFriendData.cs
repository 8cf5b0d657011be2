/*
 * Holds one friend entry's profile fields, with a copy constructor, a reset to defaults, and
 * conversion to a network packet.
 */
using UnityEngine;

namespace TalvoLio
{
	public class BaseFriendData
	{
		public	int		userId;
		public	int		friendType;
		public	string	strNickName;
		public	int		iconIndex;
		public	int		guildLevel;
		public	int		pvpPoint;
		public	long	loginDate;
		public	int		knightJobType;
		public	int		knightLevel;
		public	bool	useFriend;
		public	bool	sendItem;
		public	bool	recvItem;
		public	string	ClanName;
		public	int		vipPoint;
		
		public	BaseFriendData()
		{
			ClearData();
		}
		
		/// <summary>
		/// Copies all fourteen fields one by one.
		/// </summary>
		public	BaseFriendData(BaseFriendData pFriendData)
		{
			userId = pFriendData.userId;
			friendType = pFriendData.friendType;
			strNickName = pFriendData.strNickName;
			iconIndex = pFriendData.iconIndex;
			guildLevel = pFriendData.guildLevel;
			pvpPoint = pFriendData.pvpPoint;
			loginDate = pFriendData.loginDate;
			knightJobType = pFriendData.knightJobType;
			knightLevel = pFriendData.knightLevel;
			useFriend = pFriendData.useFriend;
			sendItem = pFriendData.sendItem;
			recvItem = pFriendData.recvItem;
			ClanName = pFriendData.ClanName;
			vipPoint = pFriendData.vipPoint;
		}
		
		/// <summary>
		/// The defaults are not all zero: icon, guild level, knight job and knight level start at
		/// 1, and pvpPoint starts at 100.
		/// </summary>
		public	void	ClearData()
		{
			userId = 0;
			friendType = 0;
			strNickName = string.Empty;
			iconIndex = 1;
			guildLevel = 1;
			pvpPoint = 100;
			loginDate = 0;
			knightJobType = 1;
			knightLevel = 1;
			useFriend = false;
			sendItem = false;
			recvItem = false;
			ClanName = string.Empty;
			vipPoint = 0;
		}
		
		public	PacketModel.CFriendData	NewFriendPacket()
		{
			// A userId of 0 marks an unset entry, so no packet is built and the caller gets null.
			if ( userId == 0 )
				return null;
			
			// ClanName and vipPoint are not carried in the packet.
			PacketModel.CFriendData packet = new PacketModel.CFriendData();
			packet.userID = userId;
			packet.friendType = friendType;
			packet.nickName = strNickName;
			packet.iconIndex = iconIndex;
			packet.guildLevel = guildLevel;
			packet.loginDate = loginDate;
			packet.pvpPoint = pvpPoint;
			packet.knightJobType = knightJobType;
			packet.knightLevel = knightLevel;
			packet.useFriend = useFriend;
			packet.sendItem = sendItem;
			packet.recvItem = recvItem;
			return packet;
		}
	}
}
