namespace Com.Google.Android.Gms.Common.Api
{
/// <summary>
/// Interface Com.Google.Android.Gms.Common.Api.Result. </summary>
public interface Result
{
	Status getStatus();
}

/// <summary>
/// Interface Com.Google.Android.Gms.Common.Api.ResultCallback. </summary>
public interface ResultCallback<R> where R : Result
{
	/// <summary>
	/// R is limited to Result types, so getStatus is always available.
	/// </summary>
	void onResult(R result);
}
}
