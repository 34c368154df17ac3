/*
 * Holds one ranking entry (fans, name, head image path, whether it is the player) and orders
 * entries by fans, highest first, so List.Sort puts the leading rival at index 0. Equal fans
 * compare as 0, and a failed cast is rethrown wrapped in a new Exception.
 */
using System;

namespace Game
{
	public class GameRankItemData : IComparable
	{
	    public int fans;
		public string name;
		public string headPath;
		public bool mainRole;

		public GameRankItemData ()
		{
		}

	    public int CompareTo(object obj)
	    {
	        int tResult = 0;

	        try
	        {
	            GameRankItemData tRankData = (GameRankItemData) obj;

                if (fans > tRankData.fans)
                {
                    tResult = -1;
                }
                else if (fans < tRankData.fans)
	            {
	                tResult = 1;
	            }
	            else
	            {
                    return tResult;
	            }
	        }
	        catch (Exception e)
	        {
	            throw new Exception("比较异常", e);
	        }

	        return tResult;
	    }
	}
}
