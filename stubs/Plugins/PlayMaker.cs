// Stand-in for the PlayMaker plug-in: the base of state actions, their category attribute and
// the string variable they read.
using System;

namespace HutongGames.PlayMaker
{
    public class ActionCategoryAttribute : Attribute
    {
        public string Category;

        public ActionCategoryAttribute(string category)
        {
            Category = category;
        }
    }

    public abstract class FsmStateAction
    {
        public virtual void Reset() { }

        public virtual void OnEnter() { }
    }

    public class FsmString
    {
        public string Value;
    }
}
