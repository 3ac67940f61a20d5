// Ejemplo: lo que hace el programa que usa FLManagerCore cuando alguien llega ("Alumno <id>" o "Maestro <id>").
using System;
using System.Drawing;
using FLManagerCore.BusinessLayer;
using FLManagerCore.EntityObjects;
using NASA.PROCNASA;

namespace FLManagerCore.Example
{
    class Program
    {
        /// <summary>
        /// Returns 0 after printing a person's details and 1 for bad arguments or an id with no
        /// record, so callers can tell the cases apart by exit code.
        /// </summary>
        static int Main(string[] args)
        {
            int Id;
            // The first word must match "Alumno" or "Maestro" exactly, including case, and the id
            // must parse as an int; for example "Alumno 12a" fails TryParse and exits with 1.
            if (args.Length != 2 || (args[0] != "Alumno" && args[0] != "Maestro") || !int.TryParse(args[1], out Id))
            {
                Console.WriteLine("Uso: Alumno <id> | Maestro <id>");
                return 1;
            }

            // Set before either BAL object is created; the fallback string applies only when
            // FLMANAGER_DB is unset (null), not when it is empty.
            GLOBAL.CONFIG = new CLS_Config { SystemConnectionString = Environment.GetEnvironmentVariable("FLMANAGER_DB")
                ?? "Host=127.0.0.1;Port=54329;Database=flmanager;Username=postgres" };

            Image foto;
            if (args[0] == "Alumno")
            {
                CLS_AlumnoBAL bal = new CLS_AlumnoBAL();
                CLS_AlumnoInfo alumno = bal.GetEntityObject(Id);
                if (alumno == null)
                {
                    Console.WriteLine("No existe el alumno {0}.", Id);
                    return 1;
                }
                // A visit is recorded only for an existing record, and before the visit counters
                // are read below.
                bal.RegistraVisita(Id);
                Console.WriteLine("Alumno: {0}", alumno.Nombre);
                Console.WriteLine("Visitas del mes: {0}, totales: {1}", bal.GetVisitasDelMes(Id), bal.GetVisitasTotales(Id));
                Console.WriteLine("Conceptos: {0}", bal.GetDescripcionConceptosDelAlumno(Id));
                // Prints one line per pending note with its Id and Total; nothing is printed when
                // the list is empty.
                foreach (CLS_NotaDeRemisionInfo nota in bal.GetNotasDeRemisionPendientesDelAlumno(Id))
                    Console.WriteLine("Nota de remisión pendiente {0}: {1}", nota.Id, nota.Total);
                // The photo is looked up by IdEnc from the loaded record, not by the numeric Id
                // from the command line.
                foto = bal.GetFotoDelAlumno(alumno.IdEnc);
            }
            else
            {
                CLS_MaestroBAL bal = new CLS_MaestroBAL();
                CLS_MaestroInfo maestro = bal.GetEntityObject(Id);
                if (maestro == null)
                {
                    Console.WriteLine("No existe el maestro {0}.", Id);
                    return 1;
                }
                bal.RegistraVisita(Id);
                Console.WriteLine("Maestro: {0}", maestro.Nombre);
                Console.WriteLine("Visitas del mes: {0}, totales: {1}", bal.GetVisitasDelMes(Id), bal.GetVisitasTotales(Id));
                foto = bal.GetFotoDelMaestro(maestro.IdEnc);
            }
            // Both branches assign foto before reaching here; Width and Height are the image size
            // in pixels.
            Console.WriteLine("Foto: {0} x {1}", foto.Width, foto.Height);
            return 0;
        }
    }
}
