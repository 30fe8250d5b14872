/*
 * Lazily creates one T for each closed type on the first Instance read, accepting a non-public
 * parameterless constructor.
 */
namespace CalviVio
{
	using System;
	
	public class Singleton<T> where T : class
	{
		private static T _instance;
		
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					Type type = typeof(T);
					_instance = Activator.CreateInstance(type, true) as T;
				}
				
				return _instance;
			}
		}
	}
}
