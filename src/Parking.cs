/*
 * Runs the console menu loop that drives the program. Each round clears the screen, reads a number
 * and acts on it. Submenu 1 creates, loads from or deletes the XML file. The other options add,
 * remove, edit, print or search cars through one XMLWorking and one Autoparking created at the
 * start of Working. Adding, removing and editing change both the file and the in-memory list.
 * Loading appends cars from the file to the list. The loop ends only on choice 9.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace C_Sharp_Exam
{
    class Parking
    {


        /// <summary>
        /// This is a relative name, so the file is looked up in the process's current working
        /// directory.
        /// </summary>
        string path = "Autoparking.xml";
        public Parking()
        {

        }
        public void Working()
        {
            // func is reused below for the submenu choice.
            int func = 0;
            XMLWorking xml = new XMLWorking(path);
            // The list starts empty on every run, and cars stored in the file reach it only
            // through submenu options 2 or 3.
            Autoparking autoparking_ = new Autoparking();
            while (true)
            {
                // Clearing wipes earlier output each round, which is why actions pause on ReadKey
                // before looping.
                Console.Clear();

                Console.Write("Выберите действие:\n" +
                    "1-Работа с XML-документом\n" +
                    "2-Добавить автомобиль на парковку\n" +
                    "3-Убрать автомобиль с парковки\n" +
                    "4-Изменить автомобиль на стоянке\n" +
                    "5-Печать\n" +
                    "6-Вывести информацию о автомобиле\n" +
                    "9-Exit\n" +
                    ":\\=>>");
                // Non-numeric input throws FormatException, which nothing catches, so the program
                // ends. Unknown numbers fall to default and redraw the menu.
                func = int.Parse(Console.ReadLine());


                switch (func)
                {
                    case 1:
                        {
                            Console.Write("\tВыберите действие:\n" +
                                "\t1-Создать XML-документ\n" +
                                "\t2-Считать данные с XML-документа\n" +
                                "\t3-Считать данные с XML-документа по дате регистрации\n" +
                                "\t4-Удалить XML-документ\n" +
                                "\t9-Назад\n" +
                                "\t:\\=>>");
                            func = int.Parse(Console.ReadLine());


                            switch (func)
                            {
                                case 1:
                                    {
                                        // XmlTextWriter creates or overwrites the file, so any
                                        // stored cars are lost from it, while the in-memory list
                                        // is left as it is.
                                        XmlTextWriter xmlTextWriter = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                                        xmlTextWriter.WriteStartDocument();
                                        // WriteEndDocument closes the open root element, leaving
                                        // the empty root that AddAutoInXML appends cars to.
                                        xmlTextWriter.WriteStartElement("root");
                                        xmlTextWriter.WriteEndDocument();
                                        xmlTextWriter.Close();
                                        Console.WriteLine("\tДокумент создано.");
                                        Console.Write("\tPress any key");
                                        Console.ReadKey();
                                    }
                                    break;
                                case 2:
                                    {
                                        // This appends to the current list without clearing it, so
                                        // loading twice lists each car twice.
                                        xml.BuildAutofromXML(path, autoparking_);
                                        Console.WriteLine("\tДанные загружено.");
                                        Console.Write("\tPress any key");
                                        Console.ReadKey();
                                    }
                                    break;
                                case 3:
                                    {
                                        Console.Write("\tВведите дату регистрации:\\=>>");
                                        // DateTime.Parse uses the current culture and throws on
                                        // unreadable input.
                                        DateTime date = DateTime.Parse(Console.ReadLine());
                                        // Only cars whose stored day equals the entered day are
                                        // appended to the list.
                                        xml.BuildAutofromXMLwithRegistry(path, autoparking_, date);
                                        Console.WriteLine("\tДанные загружено.");
                                        Console.Write("\tPress any key");
                                        Console.ReadKey();
                                    }
                                    break;
                                case 4:
                                    {
                                        // Deleting the file leaves the in-memory list untouched,
                                        // and later adds skip the file until option 1 creates it
                                        // again.
                                        if (File.Exists(path))//Проверка на существования файла и удаление
                                        {
                                            File.Delete(path);
                                        }
                                        // The message is shown whether or not a file existed.
                                        Console.WriteLine("\tДокумен удалено.");
                                        Console.Write("\tPress any key");
                                        Console.ReadKey();
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    case 2:
                        {
                            Auto auto_ = new Auto();
                            auto_.AddAuto();
                            // The car is written to the file first so that it gets its new id
                            // before it enters the list. If the file is missing, the car is still
                            // listed without an id being assigned.
                            xml.AddAutoInXML(auto_, path);
                            autoparking_.listAdd(auto_);
                        }
                        break;
                    case 3:
                        {
                            Console.Write("Введите данные номерного знака авто которое покидает парковку:\\=>>");
                            string numb = Console.ReadLine();
                            // Cars are removed only if the file exists and holds the plate, and
                            // the message below is printed in either case.
                            xml.DeleteAutoByNumber(numb, path, autoparking_);
                            Console.WriteLine("Автомобиль удален из списка.");
                            Console.Write("Press any key");
                            Console.ReadKey();
                        }
                        break;
                    case 4:
                        {
                            Console.Write("Введите данные номерного знака авто которое будет редактироватся :\\>>");
                            string numb = Console.ReadLine();
                            Console.Write("Введите цвет :\\>>");
                            string color_ = Console.ReadLine();
                            Console.Write("Введите год :\\>>");
                            int year = int.Parse(Console.ReadLine());
                            // For that plate the colour and year are overwritten and the
                            // registration date is reset to today, in the file and in the list
                            // alike. The brand and plate stay the same.
                            xml.EditAuto(numb, path, autoparking_, color_, year);
                            Console.WriteLine("Авто заменено.");
                            Console.Write("Press any key");
                            Console.ReadKey();
                        }
                        break;
                    case 5:
                        {
                            autoparking_.Print();
                            Console.Write("Press any key");
                            Console.ReadKey();
                        }
                        break;
                    case 6:
                        {
                            // Any value other than 1, 2 or 3 prints nothing and just waits for a
                            // key.
                            Console.WriteLine("Искать авто по марке(1), индексе(2) или дате регистрации(3)");
                            Console.Write(":\\>>");
                            int search = int.Parse(Console.ReadLine());
                            if (search == 1)
                            {
                                Console.Write("Mарка авто:\\>>");
                                string marka = Console.ReadLine();
                                autoparking_.PrintAutoByMarka(marka);
                            }
                            else if (search == 2)
                            {
                                Console.Write("Индекс авто:\\>>");
                                int index = int.Parse(Console.ReadLine());
                                // The index is a zero-based position in the list, not the car's
                                // id.
                                autoparking_.PrintAutoByIndex(index);
                            }
                            else if (search == 3)
                            {
                                Console.Write("Дата регистрации авто:\\>>");
                                DateTime dateTime = DateTime.Parse(Console.ReadLine());
                                autoparking_.PrintAutoByData(dateTime);
                            }
                            Console.Write("Press any key");
                            Console.ReadKey();
                        }
                        break;
                    case 9:
                        {
                            // This return ends Working and with it Main.
                            return;
                        }
                    default:
                        break;
                }
            }
        }
    }
}
