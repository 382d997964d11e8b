/*
 * Extension methods on Type that create instances by reflection. Each one looks up a public
 * constructor by an exact list of parameter types, calls Invoke with the given arguments and casts
 * the result to T. The generic parameters I, J and P choose which constructor is matched. The
 * runtime types of the arguments play no part in that choice.
 */
using System;
using System.Reflection;

namespace Telvinia.Component
{
	public static class ExtRFX
	{

        #region Workstation Instance

        public static T  telviniaObject<T>(this Type t, string s)
        {return (T)t
            .GetConstructor(new Type[] {typeof(string)})
            .Invoke(new object[] {s});}

        public static T exInovkeObjectGen<T,P>(this Type t, P p)
        {return (T)t
            .GetConstructor(new Type[] { typeof(P) })
            .Invoke(new object[] { p });}

        /// <summary>
        /// Matches only a constructor taking exactly one int. The int is boxed into the argument
        /// array.
        /// </summary>
        public static T exInovkeObject<T>( this Type t, int i)
        {return( exInovkeObjectGen<T, int>( t, i)); }

        public static T exInovkeObject<T>(this Type t)
            {return t.telviniaObject<T>();}

        public static T  telviniaObject<T>(this Type t)
                {return (T)t
            .GetConstructor(new Type[] {})
            .Invoke(new object[] {});}

        public static T  telviniaObject<T,I>(this Type t, I s)
        {return (T)t
            .GetConstructor(new Type[] {typeof(I)})
            .Invoke(new object[] {s});}

        public static T telviniaObject<T,I,J>(this Type t, params object[] os)
        {return (T)t
            .GetConstructor(new Type[] {typeof(I),typeof(J)})
            .Invoke(os);}

        /// <summary>
        /// Tries the (I, J) constructor first. If the type has none, it falls back to the
        /// one-argument (I) constructor and passes only os[0]. For example, os = {"a", 3} on a type
        /// with only a (string) constructor builds it from "a".
        /// </summary>
        public static T telviniaObjectTODO<T,I,J>(this Type t, params object[] os)
        {
            var co=t
            .GetConstructor(new Type[] { typeof(I), typeof(J) });
            if (co == null)
            {
                co = t.GetConstructor(new Type[] { typeof(I) });
                return (T)co.Invoke(new object[] { os[0] });

            }
            return (T)co.Invoke(os);
        }

        public static ConstructorInfo telviniaConstr(this Type t)
                {return t
            .GetConstructor(new Type[] {});}

        #endregion

    }
}
