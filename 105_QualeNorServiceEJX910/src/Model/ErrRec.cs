/*
 * Holds the parsed runtime, counter and error-record values that the report passes to the decoder.
 * ReqRec selects which of the eight stored records a decode call reads.
 */
namespace QualeNor.Service.EJX910.Model
{
   public class ErrRec
    {
       /// <summary>
       /// Index of the record wanted, from 0 to 7, matching the eight-slot arrays.
       /// </summary>
       public int ReqRec { get; set; }
       public ulong CurrentErrorA { get; set; }
       public ulong CurrentErrorB { get; set; }

       /// <summary>
       /// For Time Information
       /// </summary>
       public ulong Runtime { get; set; }
       public long RuntimeCount { get; set; }
       public int ErrRecPoint { get; set; }
       public int ErrRecCount { get; set; }
       public int ErrRecUserPoint { get; set; }
       public int MaxMinCount { get; set; }
       public ulong RuntimeErr { get; set; }

       /// <summary>
       /// For Error Rec and Time Interval 
       /// </summary>
       public ulong[] ErrRecA { get; set; }
       public ulong[] ErrRecB { get; set; }
       public int[] Interval { get; set; }

       /// <summary>
       /// All three arrays have a fixed length of 8, so only indexes 0 to 7 are valid.
       /// </summary>
       public ErrRec()
       {
           ErrRecA = new ulong[8];
           ErrRecB = new ulong[8];
           Interval = new int[8];
       }
    }
}
