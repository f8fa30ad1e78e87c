/*
 * Gathers the Combu enumerations for contact kinds, leaderboard intervals and time scopes, mail
 * list selection and search comparison operators. Each member has an explicit integer value
 * counting up from zero.
 */
namespace Combu {
	//--------------------------------------------------
	
	public enum eContactType {
		Friend	= 0,
		Request	= 1,
		Ignore	= 2
	}
	
	//--------------------------------------------------
	
	public enum eLeaderboardInterval {
		Total	= 0,
		Month	= 1,
		Week	= 2,
		Today	= 3
	}
	
	public enum eLeaderboardTimeScope {
		None	= 0,
		Month	= 1
	}
	
	//--------------------------------------------------
	
	public enum eMailList {
		Received	= 0,
		Sent		= 1,
		Both		= 2
	};
	
	//--------------------------------------------------
	
	public enum eSearchOperator {
		Equals			= 0,
		Disequals		= 1,
		Like			= 2,
		Greater			= 3,
		GreaterOrEquals	= 4,
		Lower			= 5,
		LowerOrEquals	= 6,
	}
}
