/*
 * Passes the activity to NorratecFrameworkForms.Init; the constraint accepts only
 * NorratecFormsAppCompatActivity subclasses.
 */
using NORRATEC.Framework.Forms;


namespace NORRATEC.Android.Shared
{
    public static class NorratecFramework
	{
        public static void Init<T>(T startupClass) where T : NorratecFormsAppCompatActivity
        {
            NorratecFrameworkForms.Init(startupClass);
        }
	}
}
