/*
 * Keeps the cars in an in-memory list in insertion order. It offers adding, removal by position,
 * and console printing of all cars or of those matching a brand, a position or a registration day.
 * Parking and XMLWorking share one instance, so the positions used by DeleteAuto follow the order
 * in which cars were added or loaded.
 */
using System;
using System.Collections.Generic;


namespace C_Sharp_Exam
{
    class Autoparking
    {
        /// <summary>
        /// GetAutos returns this list itself, so callers edit these same Auto objects.
        /// </summary>
        List<Auto> parking = new List<Auto>();

        public void listAdd(Auto auto)
        {
            try
            {
                parking.Add(auto);
            }
            catch (Exception)
            {

                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        public List<Auto> GetAutos()
        {
            try
            {
                return parking;
            }
            catch (Exception)
            {

                throw;
            }
        }

        public void DeleteAuto(int index)
        {
            try
            {
                // RemoveAt throws ArgumentOutOfRangeException for an index outside 0..Count-1, and
                // it is passed on unchanged.
                parking.RemoveAt(index);
            }
            catch (Exception)
            {

                throw;
            }
        }

        public void PrintAutoByMarka(string marka)
        {
            foreach (var item in parking)
            {
                // The match is exact and case-sensitive, and every car with that brand is printed.
                if (item.Marka == marka)
                {
                    item.Print();
                }
            }
        }

        public void PrintAutoByIndex(int index)
        {
            // With three cars, indexes 0 to 2 print a car, while 3 or -1 print the error.
            if (index >= 0 && index < parking.Count)
            {
                int i = 0;
                foreach (var item in parking)
                {
                    if (i == index)
                    {
                        item.Print();
                        break;
                    }
                    i++;
                }
            }
            else
            {
                Console.WriteLine("Error! Out of range!");
            }
        }

        public void PrintAutoByData(DateTime dateTime)
        {
            foreach (var item in parking)
            {
                // Both sides are reduced to the short date string, so the time of day in the query
                // is ignored.
                if (item.Regisrty.ToShortDateString() == dateTime.ToShortDateString())
                {
                    item.Print();
                }
            }
        }

        public void Print()
        {
            foreach (var item in parking)
            {
                item.Print();
            }
        }




    }
}
