using UnityEngine;
using System.Collections;

public class GachaTween : MonoBehaviour {
	public const int LINEAR = 0;
    public const int EXPO = 1;
    public const int ELASTIC = 2;
    public const int FAST_OUT_SLOW_IN = 3;
	public float value;
    private Hashtable tweenData;

	public bool ended=true;
	
	// Update is called once per frame
	void Update () {
        if(tweenData != null)
        {
            // Runs on the frame after the last value is shown, so ended turns true only once value
            // has reached the end point.
            if((int)(tweenData["valueIndex"]) == ((float[])(tweenData["values"])).Length)
            {
                tweenData = null;
				ended=true;
            }else{
				if(tweenData != null)
				{
					float[] arr = (float[])(tweenData["values"]);
	            	value = arr[(int)(tweenData["valueIndex"])];
	            	tweenData["valueIndex"] = (int)(tweenData["valueIndex"]) + 1;
            	}
            }
        }
	}
    /// <summary>
    /// Replaces any running tween and yields steps+1 values, one per frame: steps=3 from 0 to 6,
    /// linear, gives 0, 2, 4, 6.
    /// </summary>
    public void tween(int steps, float start, float end, int type = LINEAR)
    {
		tweenData = null;
        tweenData = new Hashtable();
        tweenData["start"] = start;
        tweenData["end"] = end;
        tweenData["steps"] = (float)steps;
        tweenData["valueIndex"] = 0;
        tweenData["isItDone"] = false;
        tweenData["values"] = calculateValues(start, end, steps, type);
		ended = false;
    }
    private float[] calculateValues(float b, float c, int d, int tweenType)
    {
        float[] values = new float[d + 1];

        // A type other than 0 to 3 leaves every value at 0.
        switch(tweenType)
        {
            case LINEAR:
                for(int i = 0; i <= d; i++)
                    values[i] = linear(i, b, c - b, d);
                break;
            case EXPO:
                for(int i = 0; i <= d; i++)
                    values[i] = outExpo(i, b, c - b, d);
                break;
            case ELASTIC:
                for(int i = 0; i <= d; i++)
                    values[i] = outElastic(i, b, c - b, d, 0f, 0f);
                break;
            case FAST_OUT_SLOW_IN:
                for(int i = 0; i <= d; i++)
                    values[i] = fastOutSlowIn(i, b, c - b, d);
                break;
            default:
                break;
        }

        return values;
    }
    private float outExpo(float t, float b, float c, float d){
		// Returns the end value exactly at the last step, because the exponential curve alone only
		// approaches it.
		return (t==d) ? b+c : c * (-Mathf.Pow(2, -10 * t/d) + 1) + b;
	}

	public float outElastic (float t, float b, float c, float d, float a, float p) {
		if (t==0) {
			return b;
		}

		if ((t/=d)==1) {
			return b+c;
		}

		// The period is always 30% of the step count, whatever p was passed.
		p=d*.3f;
		float s;
		if (a <= Mathf.Abs(c)) {
			a=c;
			s=p/4;
		}
		else {
			s = p/(2*Mathf.PI) * Mathf.Asin (c/a);
		}
		return (a*Mathf.Pow(2,-10*t) * Mathf.Sin( (t*d-s)*(2*Mathf.PI)/p ) + c + b);
	}	
	/// <summary>
	/// The fast-out-slow-in curve, the cubic Bezier from (0,0) to (1,1) with control points (0.4,0)
	/// and (0.2,1): leaves the start quickly and settles slowly into the end. The curve's parameter
	/// for time t/d is found by halving.
	/// </summary>
	public float fastOutSlowIn (float t, float b, float c, float d) {
		if (t==d) {
			return b+c;
		}
		float lo = 0, hi = 1, u = 0;
		for (int i = 0; i < 24; i++) {
			u = (lo+hi)/2;
			if (cubicBezier(u, 0.4f, 0.2f) < t/d) lo = u;
			else hi = u;
		}
		return c*cubicBezier(u, 0, 1) + b;
	}
	// One axis of a cubic Bezier from 0 to 1 with control points p1 and p2.
	private static float cubicBezier (float u, float p1, float p2) {
		float v = 1-u;
		return 3*v*v*u*p1 + 3*v*u*u*p2 + u*u*u;
	}
	public float linear (float t, float b, float c, float d) {
		// The first value is the start, also for a tween of zero steps.
		return (t==0) ? b : c*t/d + b;
	}
}
