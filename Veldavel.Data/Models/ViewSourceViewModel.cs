/*
 * Holds Razor view source and controller source as two plain strings.
 */
namespace Veldavel.Data.Models
{
    public class ViewSourceViewModel
    {
        public string RazorCode { get; set; }
        public string ControllerCode { get; set; }
    }
}
