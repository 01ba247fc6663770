/*
 * Entry point: builds a Parking and hands control to its menu loop.
 */
namespace C_Sharp_Exam
{
    class Program
    {
        static void Main(string[] args)
        {
            Parking parking = new Parking();
            parking.Working();
        }
    }
}
