/*
 * Holds one parked car's brand, colour, plate, year, registration date and id as plain properties
 * with no checks. AddAuto fills all but the id from the console and stamps today's date.
 * XMLWorking assigns the id when the car is written to or read from the XML file. Print and
 * ToString render the same six fields, the first as a framed block and the second as one
 * semicolon-separated line.
 */
using System;

namespace C_Sharp_Exam
{
    class Auto
    {
        // Поля  
        private string _Color; // Цвет  

        private string _Marka; // Марка  

        private string _Number;// Номер  

        private int _Year;//Год  

        private DateTime _Regstr; // Дата регистрации  
        //Свойства  
        public string Color // Цвет  
        {
            get { return _Color; }
            set { _Color = value; }
        }
        public string Marka // Марка  
        {
            get { return _Marka; }
            set { _Marka = value; }
        }
        public string Number  // Номер  
        {
            get { return _Number; }
            set { _Number = value; }
        }
        public int Year // Год  
        {
            get { return _Year; }
            set { _Year = value; }
        }
        public DateTime Regisrty // Дата регистрации  
        {
            get { return _Regstr; }
            set { _Regstr = value; }
        }
        private Guid _ID; //id
        public Guid ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        // Конструкторы  
        public Auto()
        {

        }

        //Методы

        public void AddAuto()
        {
            Console.Write("Введите марку автомобиля:=>");
            Marka = Console.ReadLine();
            Console.Write("Введите цвет автомобиля:=>");
            Color = Console.ReadLine();
            Console.Write("Введите данные номерного знака автомобиля:=>");
            Number = Console.ReadLine();
            Console.Write("Введите год выпуска автомобиля:=>");
            // int.Parse throws on empty or non-numeric input and nothing here catches it, so the
            // car is left partly filled.
            Year = int.Parse(Console.ReadLine());
            // Only the date part is kept, so cars registered on the same day compare equal in the
            // date searches and in the XML date filter.
            Regisrty = DateTime.Now.Date;
        }
        public void Print()
        {
            Console.WriteLine("****************************************************\n" + @"id: {0};" + "\nMarka: {1};" + "\nColor: {2};" + "\nNumber: {3};" + "\nYear: {4};" + "\nRegisrty: {5}\n" + "****************************************************",
                ID, Marka, Color, Number, Year, Regisrty.ToShortDateString());
        }
        public override string ToString()
        {
            // The date uses the current culture's short format, as in Print.
            return string.Format(@"{0};{1};{2};{3};{4};{5}", ID, Marka, Color, Number, Year, Regisrty.ToShortDateString());
        }

    }
}
