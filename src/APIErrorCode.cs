/// <summary>
/// Status codes made on the client side; none equals HttpClient.SUCCESS_CODE.
/// </summary>
public enum APIErrorCode
{
    Time_Out = 408,
}
