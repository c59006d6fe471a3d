/*
 * Returns the lowest digit key from start to end (end is capped at 9) pressed this frame, else -1.
 */
using UnityEngine;

public static class InputUtils {    

	public static int GetKeyNumber(int start = 0, int end = 9)
	{
		end = Mathf.Clamp(end, 0, 9);
    	for (int i = start; i < end+1; i++)
    	{
        	if (Input.GetKeyDown(i.ToString())) 
			{
				return i;
			}
    	}
		return -1;
	}
}
