/*
 * A console contact book that keeps one contact per line in the text file Info.dat, in the working
 * directory. MenuPrincipal shows a menu, and its contacts submenu calls one of five actions: add,
 * list, search, delete or edit. Each action finishes by calling MenuPrincipal again, so moving
 * between screens builds a chain of nested calls instead of running a loop. Add, search, delete
 * and edit read every line of the file into a 10000-slot array and count them. Search, delete and
 * edit then work on that array, and delete and edit rewrite the file from it. The methods share no
 * state except the file.
 */
using System;

namespace project
{
    class principal
    {
        /// <summary>
        /// Runs once. When the chain of menu calls ends because a choice other than 1 was made at
        /// either level, it waits for one key before the program exits.
        /// </summary>
        private static void Main(string[] args)
        {
            MenuPrincipal();
            Console.ReadKey();
        }

        private static void MenuPrincipal()
        {
            Console.Clear();
            Console.WriteLine("Agenda Electronica");
            Console.WriteLine();
            Console.WriteLine("Seleccione el numero de la consulta");
            Console.WriteLine("1. Contactos");
            Console.WriteLine("2. Eventos");
            Console.WriteLine("3. Utilidades");
            // Empty or non-numeric input counts as 0; any number other than 1 falls through the
            // switch and ends the menu, and Main then waits for a key before exiting.
            int.TryParse(Console.ReadLine(), out int Num);
            switch (Num)
            {
                case 1:
                {
                    Console.Clear();
                    Console.WriteLine("1. Ingresar contacto");
                    Console.WriteLine("2. Mostrar todos los contactos");
                    Console.WriteLine("3. Buscar contactos");
                    Console.WriteLine("4. Eliminar contactos");
                    Console.WriteLine("5. Editar contactos");
                    // A 0 or any number above 5 matches no case, so the outer break ends this call
                    // and control returns up through every earlier MenuPrincipal call.
                    int.TryParse(Console.ReadLine(), out Num);
                    switch (Num)
                    {
                        case 1:
                            Console.Clear();
                            ingresar();
                            break;
                        case 2:
                            Console.Clear();
                            Console.WriteLine();
                            mostrar();
                            break;
                        case 3:
                            Console.Clear();
                            Console.WriteLine();
                            buscar();
                            break;
                        case 4:
                            Console.Clear();
                            eliminar();
                            break;
                        case 5:
                            Console.Clear();
                            editar();
                            break;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Counts the lines already in the file to show the new contact's number, then asks for
        /// five fields and appends them as one new line.
        /// </summary>
        public static void ingresar()
        {
            // i counts lines read. The array is filled while reading, but this method only uses it
            // to hold the new entry at slot i.
            long i = 0;
            string[] informacion = new string[10000];

            int k = 0;

            if (!System.IO.File.Exists("Info.dat"))
            {
                System.IO.StreamWriter writerinfo = System.IO.File.CreateText("Info.dat");
                writerinfo.Close();
            }
            else
            {
                System.IO.StreamReader fileinfo = System.IO.File.OpenText("Info.dat");

                string getupinfo;
                // The final read that returns null is stored and counted too, so i ends one past
                // the line count. For a 3-line file the loop runs 4 times and i becomes 4, and the
                // decrement below brings it back to 3.
                do
                {
                    getupinfo = fileinfo.ReadLine();
                    informacion[k] = getupinfo;

                    k = k + 1;
                    i = i + 1;
                } while (getupinfo != null);
                fileinfo.Close();

                i = i - 1;
                // The number shown is the count of existing lines, which is the zero-based slot
                // the new entry takes. When the file was just created empty, no number is printed.
                Console.WriteLine("Contacto #{0}", i);
            }

            // Informacion de contacto
            Console.WriteLine("Introduce el nombre del contacto");
            string nombre = Console.ReadLine();

            Console.WriteLine("Introduce el apellido de {0}", nombre);
            string apellido = Console.ReadLine();

            Console.WriteLine("Introduce el telefono de {0}", nombre);
            string telefono = Console.ReadLine();

            Console.WriteLine("Introduce la direccion de {0}", nombre);
            string direccion = Console.ReadLine();

            Console.WriteLine("Introduce el email de {0}", nombre);
            string email = Console.ReadLine();

            // Guardar informacion
            informacion[i] = nombre + " " + apellido + "    " + telefono + "   " + direccion + "   " + email;
            // The fields are joined with spaces into one free-text line and are never split back
            // into fields, so search, delete and edit match against the whole line.
            System.IO.StreamWriter fileinfoout = System.IO.File.AppendText("Info.dat");
            // The "{0} " format adds a trailing space after every saved line; the rewrites in
            // eliminar and editar keep the lines as they are.
            fileinfoout.WriteLine("{0} ", informacion[i]);
            fileinfoout.Close();

            i = i + 1;

            // Menu Principal 
            Console.WriteLine("Presione Enter para volver al menu principal");
            // Any key returns to the menu, not only Enter.
            Console.ReadKey();
            MenuPrincipal();
        }

        /// <summary>
        /// Prints every line of the file under a header row, with a blank line between entries.
        /// </summary>
        public static void mostrar()
        {
            try
            {
                // Unlike the other actions, this one does not create a missing file. Opening a
                // file that does not exist throws, and the catch prints "Error" instead.
                System.IO.StreamReader x = new System.IO.StreamReader("Info.dat");
                string line = x.ReadLine();
                Console.WriteLine("Nombre:   Apellido:      Tel:      Direccion:                         Email:");
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();
                while (line != null)
                {
                    Console.WriteLine(line);
                    Console.WriteLine();
                    line = x.ReadLine();
                }
                x.Close();
            }
            catch
            {
                Console.WriteLine("Error");
            }

            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("Presione Enter para volver al menu principal");
            Console.ReadKey();
            MenuPrincipal();
        }

        /// <summary>
        /// Loads all lines, then prints each one that contains the typed text anywhere in the line.
        /// </summary>
        public static void buscar()
        {
            long i = 0;

            string[] informacion = new string[10000];

            int k = 0;

            //El sistema reconoce si el documento existe, si no lo crea y lo abre
            if (!System.IO.File.Exists("Info.dat"))
            {
                System.IO.StreamWriter writerinfo = System.IO.File.CreateText("Info.dat");
                writerinfo.Close();
            }
            else
            {
                System.IO.StreamReader fileinfo = System.IO.File.OpenText("Info.dat");

                string getupinfo;
                do
                {
                    getupinfo = fileinfo.ReadLine();
                    informacion[k] = getupinfo;
                    k = k + 1;
                    i = i + 1;
                } while (getupinfo != null);
                fileinfo.Close();
                i = i - 1;
                Console.WriteLine("{0}", i);

            }
            Console.Clear();
            Console.WriteLine("Introduce un nombre o número de telefono para buscar");
            string varbuscar = Console.ReadLine();

            Console.Clear();
            Console.WriteLine("Informacion de contacto: ");
            // Only slots below i are checked, which skips the stored null. When the file was
            // missing or empty, i is 0 and nothing is printed.
            for (k = 0; k < i; k++)
            {
                // IndexOf does a case-sensitive substring test, so "555" matches a phone number or
                // any other text containing it. An empty search text matches every line.
                if (informacion[k].IndexOf(varbuscar) >= 0) Console.WriteLine("{0}", informacion[k]);
            }
            Console.WriteLine("Presione Enter para volver al menu principal");
            Console.ReadLine();
            MenuPrincipal();
        }

        /// <summary>
        /// Loads all lines, removes every line that contains the typed text, and rewrites the file
        /// from what remains.
        /// </summary>
        public static void eliminar()
        {
            long i = 0;

            string[] informacion = new string[10000];

            int k = 0;

            //El sistema reconoce si el documento existe, si no lo crea y lo abre
            if (!System.IO.File.Exists("Info.dat"))
            {
                System.IO.StreamWriter writerinfo = System.IO.File.CreateText("Info.dat");
                writerinfo.Close();
            }
            else
            {
                System.IO.StreamReader fileinfo = System.IO.File.OpenText("Info.dat");

                string getupinfo;
                do
                {
                    getupinfo = fileinfo.ReadLine();
                    informacion[k] = getupinfo;
                    k = k + 1;
                    i = i + 1;
                } while (getupinfo != null);

                fileinfo.Close();
                i = i - 1;
                Console.WriteLine("{0}", i);
            }
            Console.Clear();
            Console.WriteLine("Introduce un nombre o número de telefono para eliminar");
            string varborrar = Console.ReadLine();
            // The count before removal, compared with i afterwards to choose the result message.
            long total = i;

            // On a match, later entries shift down one slot, i shrinks, and the freed last slot is
            // blanked. k steps back so the entry that moved into slot k is also tested. Example:
            // with lines A, B, C where A and B match, k=0 removes A to give B, C; k returns to 0
            // and removes B to give C; k=0 then tests C and keeps it.
            for (k = 0; k < i; k++)
            {
                if (informacion[k].IndexOf(varborrar) >= 0)
                {
                    for (long e = k; e < i - 1; e++) informacion[e] = informacion[e + 1];
                    i = i - 1;
                    informacion[i] = "";
                    k = k - 1;
                }
            }
            // Waits for Enter before the file is overwritten.
            Console.ReadLine();
            // CreateText empties the file, and the loop below then appends the remaining lines one
            // at a time, opening a fresh writer for each line.
            System.IO.StreamWriter writerinfo1 = System.IO.File.CreateText("Info.dat");
            writerinfo1.Close();

            for (k = 0; k < i; k++)
            {
                System.IO.StreamWriter fileinfoout = System.IO.File.AppendText("Info.dat");
                fileinfoout.WriteLine(informacion[k]);
                fileinfoout.Close();
            }
            // A smaller i means at least one line was removed.
            Console.WriteLine(i < total ? "Contacto eliminado correctamente" : "Contacto no encontrado");
            Console.WriteLine();
            Console.WriteLine("Presione Enter para volver al menu principal");
            Console.ReadLine();
            MenuPrincipal();
        }

        /// <summary>
        /// Removes every line containing the typed text, rewrites the file, then appends a single
        /// new entry built from freshly entered fields.
        /// </summary>
        public static void editar()
        {
            long i = 0;
            string[] informacion = new string[10000];

            int k = 0;

            //El sistema reconoce si el documento existe, si no lo crea y lo abre
            if (!System.IO.File.Exists("Info.dat"))
            {
                System.IO.StreamWriter writerinfo = System.IO.File.CreateText("Info.dat");
                writerinfo.Close();
            }
            else
            {
                System.IO.StreamReader fileinfo = System.IO.File.OpenText("Info.dat");

                string getupinfo;
                do
                {
                    getupinfo = fileinfo.ReadLine();
                    informacion[k] = getupinfo;
                    k += 1;
                    i += 1;
                } while (getupinfo != null);
                fileinfo.Close();

                i -= 1;
                Console.WriteLine("{0}", i);
            }
            Console.Clear();
            Console.WriteLine("Introduce un nombre o número de telefono para editar");
            string varborrar = Console.ReadLine();
            long total = i;

            // Same shifting removal as in eliminar, so several matching lines are all dropped but
            // only one replacement is added.
            for (k = 0; k < i; k++)
            {
                if (informacion[k].IndexOf(varborrar) >= 0)
                {
                    for (long e = k; e < i - 1; e++) informacion[e] = informacion[e + 1];
                    i = i - 1;
                    informacion[i] = "";
                    k = k - 1;
                }
            }

            // When nothing matched, the file is left untouched. The return matters because the
            // nested MenuPrincipal call eventually returns here, and without it the rewrite and
            // the prompts for a new contact would run afterwards.
            if (i == total)
            {
                Console.WriteLine("Contacto no encontrado");
                Console.WriteLine("Presione Enter para volver al menu principal");
                Console.ReadLine();
                MenuPrincipal();
                return;
            }

            // The file is truncated and rewritten without the matched lines before the new name
            // and details are asked for, so the old entry is already gone from disk while the user
            // types.
            System.IO.StreamWriter writerinfo1 = System.IO.File.CreateText("Info.dat");
            writerinfo1.Close();

            for (k = 0; k < i; k++)
            {
                System.IO.StreamWriter fileinfoout = System.IO.File.AppendText("Info.dat");
                fileinfoout.WriteLine(informacion[k]);
                fileinfoout.Close();
            }

            // Informacion de contacto
            Console.WriteLine("Introduce el nuevo nombre del contacto");
            string nombre = Console.ReadLine();

            Console.WriteLine("Introduce el nuevo apellido de {0}", nombre);
            string apellido = Console.ReadLine();

            Console.WriteLine("Introduce el nuevo telefono de {0}", nombre);
            string telefono = Console.ReadLine();

            Console.WriteLine("Introduce la nueva direccion de {0}", nombre);
            string direccion = Console.ReadLine();

            Console.WriteLine("Introduce el nuevo email de {0}", nombre);
            string email = Console.ReadLine();

            // Guardar informacion
            informacion[i] = nombre + " " + apellido + "    " + telefono + "   " + direccion + "   " + email;
            // The edited contact is appended at the end of the file, so it moves to the last line
            // instead of keeping its old position.
            System.IO.StreamWriter fileinfoout1 = System.IO.File.AppendText("Info.dat");
            fileinfoout1.WriteLine("{0} ", informacion[i]);
            fileinfoout1.Close();

            i = i + 1;

            // Menu Principal 
            Console.WriteLine();
            Console.WriteLine("Presione Enter para volver al menu principal");
            Console.ReadLine();
            MenuPrincipal();
        }
    }
}
