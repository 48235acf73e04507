/*
 * Holds one System.DateTime and converts it to and from X# dates, OLE Automation date numbers and
 * strings, so an ADO date value can be passed around in any of those forms. Every constructor and
 * implicit operator stores into the DateTime property, and every read is derived from it. The date
 * and time parts are edited separately: DateVal swaps the day but keeps the time of day, while
 * TimeString and TimeVal keep the day and replace the time.
 */
using System;
using XSharp;

namespace Xs2Ado
{
    public class AdoDateTime
    {
        /// <summary>
        /// Static, so one setting through DateTimeAsDate applies to all instances at once.
        /// </summary>
        private static bool glDateTimeAsDate = false;

        public static bool DateTimeAsDate
        {
            get { return glDateTimeAsDate; }
            set { glDateTimeAsDate = value; }
        }

        public AdoDateTime()
        {
            DateTime = System.DateTime.Now;
        }

        public AdoDateTime(__Date dDate)
        {
            DateTime = (System.DateTime)dDate;
        }

        public AdoDateTime(System.DateTime oDT)
        {
            DateTime = oDT;
        }

        /// <summary>
        /// The time text is tried first as a TimeSpan, e.g. "14:30", then as a full date/time whose
        /// TimeOfDay is used, e.g. "2:30 PM" gives 14:30. If both parses fail, tsTime is left at
        /// zero and the result is midnight of dDate.
        /// </summary>
        public AdoDateTime(__Date dDate, string cTime)
        {
            DateTime = (System.DateTime)dDate;
            TimeSpan tsTime;
            if (!TimeSpan.TryParse(cTime, out tsTime))
            {
                System.DateTime dtTime;
                if (System.DateTime.TryParse(cTime, out dtTime))
                    tsTime = dtTime.TimeOfDay;
            }
            DateTime = DateTime.Add(tsTime);
        }

        /// <summary>
        /// nDate is an OLE Automation date: whole days plus a fraction of a day, so a fraction of
        /// 0.5 is noon.
        /// </summary>
        public AdoDateTime(double nDate)
        {
            DateTime = System.DateTime.FromOADate(nDate);
        }

        public AdoDateTime(__Float nDate)
        {
            DateTime = System.DateTime.FromOADate((double)nDate);
        }

        public virtual double AsReal8()
        {
            return DateTime.ToOADate();
        }

        public virtual string AsString()
        {
            // Uses the short date and long time patterns of the current culture, so the text
            // differs between machines; AsSqlString gives a fixed layout.
            return DateTime.ToString("d") + " " + DateTime.ToString("T");
        }

        public virtual string AsSqlString()
        {
            // Fixed 24-hour layout that does not depend on culture; fractions of a second are
            // dropped.
            return (DateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public virtual __Date DateVal
        {
            get
            {
                return (__Date)DateTime;
            }
            set
            {
                // Saved before the assignment because converting the __Date yields midnight;
                // adding it back keeps the old time of day on the new day.
                TimeSpan tsTime = DateTime.TimeOfDay;
                DateTime = (System.DateTime)value;
                DateTime = DateTime.Add(tsTime);
            }
        }

        public virtual System.DateTime DateTime { get; set; }

        public virtual string TimeString
        {
            get
            {
                return DateTime.ToString("T");
            }
            set
            {
                TimeSpan tsTime;
                // The round trip through __Date strips the time, leaving midnight of the current
                // day before the parsed time is added. Parsing follows the same two steps as the
                // (date, time) constructor, and unparseable text yields midnight.
                __Date dDate = (__Date)DateTime;
                DateTime = (System.DateTime)dDate;
                if (!TimeSpan.TryParse(value, out tsTime))
                {
                    System.DateTime dtTime;
                    if (System.DateTime.TryParse(value, out dtTime))
                        tsTime = dtTime.TimeOfDay;
                }
                DateTime = DateTime.Add(tsTime);
            }
        }

        public virtual __Float TimeVal
        {
            get
            {
                // The fraction of the OA date is the time of day: 45000.75 gives 0.75, which is
                // 18:00.
                double nDate = DateTime.ToOADate();
                return (__Float)(nDate - Math.Truncate(nDate));
            }
            set
            {
                // Keeps the whole-day part and adds the new fraction: value 0.25 on day 45000
                // gives 45000.25, which is 06:00. A value of 1 or more moves the result to a later
                // day.
                double nDate = DateTime.ToOADate();
                nDate = Math.Truncate(nDate);
                nDate = (double)((__Float)nDate + value);
                DateTime = System.DateTime.FromOADate(nDate);
            }
        }

        public override string ToString()
        {
            return DateTime.ToString("d") + " " + DateTime.ToString("T");
        }

        public static implicit operator System.DateTime(AdoDateTime d)
        {
            return d.DateTime;
        }

        /// <summary>
        /// Goes through DateVal, so the time of day is lost.
        /// </summary>
        public static implicit operator __Date(AdoDateTime d)
        {
            return d.DateVal;
        }

        public static implicit operator double(AdoDateTime d)
        {
            return d.AsReal8();
        }

        public static implicit operator __Float(AdoDateTime d)
        {
            return (__Float)d.AsReal8();
        }

        public static implicit operator AdoDateTime(__Date d)
        {
            return new AdoDateTime(d);
        }

        public static implicit operator AdoDateTime(System.DateTime d)
        {
            return new AdoDateTime(d);
        }

        public static implicit operator AdoDateTime(double r)
        {
            return new AdoDateTime(r);
        }

        public static implicit operator AdoDateTime(__Float f)
        {
            return new AdoDateTime(f);
        }
    }
}
