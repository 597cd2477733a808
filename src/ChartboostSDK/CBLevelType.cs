/*
 * Chartboost level categories with explicit values 1 through 5, so zero names no member.
 */
namespace ChartboostSDK {
    public enum CBLevelType {
    	HIGHEST_LEVEL_REACHED = 1,
    	CURRENT_AREA = 2,
	    CHARACTER_LEVEL = 3,
	    OTHER_SEQUENTIAL = 4,
	    OTHER_NONSEQUENTIAL = 5
	}
}
