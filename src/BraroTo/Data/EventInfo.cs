namespace BraroTo.Data 
{
    /// <summary>
    /// Plain mutable holder whose setters accept any value without checks.
    /// </summary>
    public class EventInfo    
    {
        public EventInfo() {}

        public int id { get; set; }

        public long beginTime { get; set; }
        
        /// <summary>
        /// No ordering against beginTime is enforced.
        /// </summary>
        public long endTime { get; set; }

        public bool enable { get; set; }
    }
}
