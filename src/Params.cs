using System;

/// <summary>
/// A param holds one value: a dialog's data, a callback or a text.
/// </summary>
public static class Params
{
    public class Param
    {
        private object mVal;

        public Param(object val)
        {
            mVal = val;
        }

        public object Getobject()
        {
            return mVal;
        }

        public Action GetDel()
        {
            return mVal as Action;
        }

        public string GetString()
        {
            return mVal as string;
        }
    }

    public static class Factory
    {
        public static Param Create(object val)
        {
            return new Param(val);
        }
    }
}
