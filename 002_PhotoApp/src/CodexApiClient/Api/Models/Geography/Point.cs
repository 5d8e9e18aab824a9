/*
 * Holds one geographic position as decimal latitude and longitude.
 */
namespace CodexApiClient.Api.Models.Geography
{
    public class Point
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }
}
