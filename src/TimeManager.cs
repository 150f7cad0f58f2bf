/*
 * Keeps a client clock aligned with the server: responses carrying "time" set a seconds offset
 * that dateTime and unixTime add to the device clock. Other methods convert between Unix seconds,
 * DateTime and a space-separated date string, and format seconds as localized day, hour or minute
 * text.
 */
using System;
using System.Collections;
using UnityEngine;

public class TimeManager {
    public static readonly DateTime	UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    //サーバーとクライアントが認識している時刻の差分
    private static long _delta_time = 0;


    public static long unixTime{
        get{
        
            return convert_date_to_unix(dateTime);            
        }       
    }

    public static DateTime dateTime{
        get{
            // Local device time shifted by the server offset; an offset of 10 reads ten seconds
            // ahead of the device.
            return DateTime.Now.AddSeconds(_delta_time);
        }        
    }



    public static void AdjustClientTime(Hashtable response){
        try{
            adjust_client_time(response);

        }catch(Exception ex){
            // Exceptions from a bad time value are logged and swallowed, so HttpClient still goes
            // on to the callbacks.
            Debug.LogException(ex);
        }
    }

    private static void adjust_client_time(Hashtable response){
        
		if(response == null) return;
		if(! response.ContainsKey("time")) return;		
		
		
		long server_time = Util.ToLong(response["time"]);
		
		// Zero or negative times are rejected and the old offset is kept.
		if(server_time <= 0) {
			Debug.LogError("Invalid Time!" + server_time);
			return;
		}
		
		long client_time = convert_date_to_unix(DateTime.Now);
		
        // Server 1000 and client 990 give an offset of +10 seconds.
        _delta_time = server_time - client_time;
	
    }

    private static long convert_date_to_unix(DateTime date_time){

        // Converted to UTC first, so local and UTC values for the same instant give the same
        // seconds; the fraction is truncated.
        date_time = date_time.ToUniversalTime();

        return (long)date_time.Subtract(UNIX_EPOCH).TotalSeconds;         
    }

    public static long GetUnixTimeFromString(string date_time){
        return convert_date_to_unix(ConvertStrToDateTime(date_time));
    }

    /// <summary>
    /// String型の時間をDateTimeに変換する。
    /// </summary>
   /// <returns>変換した時間</returns>
    public static DateTime ConvertStrToDateTime(string date_time){
              
      char[] delimiter = new char[] { ' '};
      // Expects space-separated tokens: token 0 is skipped, then day, three-letter English month,
      // year and H:M:S. Tokens after index 4 are ignored, and the result is marked UTC.
      string[] str_date_time = date_time.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries); 
        
		int day_index = 1;
      	int month_index = 2;
        int year_index = 3;
        int some_time_index = 4;
        int day = System.Convert.ToInt32(str_date_time[day_index]);
        // An unknown month gives 0, which makes the DateTime constructor throw
        // ArgumentOutOfRangeException.
        int month = ConvertMonthStrToInt(str_date_time[month_index]);
        int year = System.Convert.ToInt32(str_date_time[year_index]);

        char[] delimiter2 = new char[] { ':'};
        // Too few tokens or time parts throw IndexOutOfRangeException; non-numeric parts make
        // Convert.ToInt32 throw FormatException.
        string[] convert_some_times = str_date_time[some_time_index].Split(delimiter2, System.StringSplitOptions.RemoveEmptyEntries);
		int hour_index = 0;
        int minute_index = 1;
        int second_index = 2;
        int hour = System.Convert.ToInt32(convert_some_times[hour_index]);
        int minute = System.Convert.ToInt32(convert_some_times[minute_index]);
        int second = System.Convert.ToInt32(convert_some_times[second_index]);
        
        return new System.DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
    }

    /// <summary>
    /// 月の英語を数字に変換する
    /// </summary>
    /// <returns>数字の月</returns>
    /// <param name="month">月</param>
    public static int ConvertMonthStrToInt(string month){
        switch(month){
            case "Jan":
                return 1;

            case "Feb":
                return 2;

            case "Mar":
                return 3;

            case "Apr":
                return 4;

            case "May":
                return 5;

            case "Jun":
                return 6;

            case "Jul":
                return 7;

            case "Aug":
                return 8;

            case "Sep":
                return 9;

            case "Oct":
                return 10;

            case "Nov":
                return 11;

            case "Dec":
                return 12;            
        }

        // Any other text, including lowercase or full month names, returns 0.
        return 0;
    }

    private static TimeSpan get_local_offset(DateTime date){
        return System.TimeZone.CurrentTimeZone.GetUtcOffset(date);
    }

    public static DateTime GetCurrentDate(){

        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Local);

        // Adds the server-adjusted Unix seconds to a local-kind epoch, then adds the zone offset
        // for that result.
        DateTime time = new DateTime(epoch.Ticks + unixTime * TimeSpan.TicksPerSecond);

        time = time.Add(get_local_offset(time));

        return time;
    }
    
    public static DateTime GetDateTimeFromeUnixTime(long unixTime){
             
        // Counts seconds from the UTC epoch, then shifts by the local zone offset: 3600 with a +9
        // hour offset gives ten hours past the epoch.
        DateTime time = new DateTime(UNIX_EPOCH.Ticks + unixTime * TimeSpan.TicksPerSecond);

        time = time.Add(get_local_offset(time));
        
        return time;
    }




    public static string GetNumberOfDateString(long time){

        // Values above 8553600 seconds show the greater-than text with 99.
        if(8553600 < time){
            return GBLocalize.Get("GREATER_THAN_DATE", "99");
        }

        // Whole days, truncated: 90000 seconds shows 1.
        if(8553600 >= time && time > 86400){
            return GBLocalize.Get("DAYS", "" + time / 86400);
        }

        // Whole hours up to one day: exactly 86400 shows 24, and 7199 shows 1.
        if(86400 >= time && time > 3600){
            return GBLocalize.Get("HOURS", "" + time / 3600);
        }

        // Rounds up: 59 seconds shows 1 minute, 120 seconds shows 2, and zero or small negative
        // values show 1.
        long mm_remain = (time - 1) / 60 + 1; //1分未満の時は1分表示に
		return  GBLocalize.Get("MINUTE", "" + mm_remain);


    }
}
