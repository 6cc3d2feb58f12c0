/*
 * Sizes text to fit a rect and tells tablets from phones. Each GetFontSize overload divides the
 * available width by the character count and caps the result at 80% of the height, returning 0 for
 * a zero length. IsTablet is true only on Android or iOS screens at least 6 inches on the
 * diagonal.
 */
using UnityEngine;
using SmartLocalization;

public class BBUtility {


    /**
	 * Gets the font size by rect.
	 */
	public static int GetFontSize(Rect myRect, string myText) {
		
		
		if (myText.Length == 0) {
			return 0;
		}
		
		// Example: a rect 200 wide and 20 high with 10 characters gives 20, which the cap below
		// lowers to 16.
		int fontSize = (int)(myRect.width / (myText.Length));
		
		if (fontSize > (myRect.height * .8f)) {
			fontSize = (int) (myRect.height * .8f);
		}
		
		
		
		return fontSize;
	}

	/**
	 * Gets the font size by rect.
	 */
	public static int GetFontSize(Rect myRect, int stringLength) {
		
		
		if (stringLength == 0) {
			return 0;
		}
		
		int fontSize = (int)(myRect.width / (stringLength));
		
		if (fontSize > (myRect.height * .8f)) {
			fontSize = (int) (myRect.height * .8f);
		}
		
		
		
		return fontSize;
	}

	/**
	 * Gets the font size.
	 */
	public static int GetFontSize(float displayWidth, float displayHeight, int length) {
		
		if (length == 0) {
			return length;
		}
				
		int fontSize = (int)(displayWidth / (length));
		
		if (fontSize > (displayHeight * .8f)) {
			fontSize = (int) (displayHeight * .8f);
		}		
		
		return fontSize;
	}
    
    /**
     * Determines if the platform is a tablet
     */
    public static bool IsTablet()
    {        
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
		{
            var width = Screen.width / Screen.dpi;
            var height = Screen.height / Screen.dpi;
            // Pixels divided by dots per inch give inches, so this is the screen diagonal in
            // inches.
            double diagonalInches = Mathf.Sqrt(Mathf.Pow(width,2) + Mathf.Pow(height,2));

            if (diagonalInches >= 6)
            {
                return true;
            }
        }

        return false;
    }
}
