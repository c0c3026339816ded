/*
 * Callback signature that passes one integer progress value to subscribers.
 */
namespace CommonLib
{
	
	public delegate void ProgressChangedHandler(int progress);
}
