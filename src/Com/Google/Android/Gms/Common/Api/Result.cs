/*
 * Declares the contract for result objects that report a Status.
 */
namespace Com.Google.Android.Gms.Common.Api {
public interface Result {
	Status getStatus();
	}
}
