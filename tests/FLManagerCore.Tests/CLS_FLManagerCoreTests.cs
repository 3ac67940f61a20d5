/*
 * Runs FLManagerCore's business and data classes against a shared PostgreSQL database and checks
 * their results. Each test first deletes and reseeds its own id range with raw SQL through
 * SqlHelper, so reruns start from known rows. The library calls then read those rows back, and the
 * assertions compare them with the seeded values. Parallel runs are turned off because the tests
 * share tables, and one of them temporarily renames catalog rows that the other tests depend on.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Npgsql;
using NASA.PROCNASA;
using NASA.PROCNASA.DataAccess;
using FLManagerCore.BusinessLayer;
using FLManagerCore.DataLayer;
using FLManagerCore.EntityObjects;
using Xunit;

// Las pruebas comparten la base de datos y una de ellas cambia el catálogo
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FLManagerCore.Tests
{
    /// <summary>
    /// Pruebas de los trabajos de FLManagerCore contra la base de datos de stubs/db.sh
    /// </summary>
    public class CLS_FLManagerCoreTests
    {
        #region Global Declarations

        /// <summary>
        /// FLMANAGER_DB overrides the default, so the same tests can point at another server
        /// without recompiling.
        /// </summary>
        static readonly string ConnectionString = Environment.GetEnvironmentVariable("FLMANAGER_DB")
            ?? "Host=127.0.0.1;Port=54329;Database=flmanager;Username=postgres";

        #endregion

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and keeps
        /// GLOBAL.CONFIG on the same database that Sql seeds.
        /// </summary>
        public CLS_FLManagerCoreTests()
        {
            GLOBAL.CONFIG = new CLS_Config { SystemConnectionString = ConnectionString };
        }

        /// <summary>
        /// Returns the first column of the first row. Multi-statement seed scripts go through here
        /// too, and their result is ignored.
        /// </summary>
        static object Sql(string sQuery, params NpgsqlParameter[] Parametros)
        {
            return SqlHelper.ExecuteScalar(sQuery, ConnectionString, Parametros);
        }

        /// <summary>
        /// Used with "returning cve_enc" inserts to capture the generated header key that
        /// eBook_Archivos rows are joined on.
        /// </summary>
        static int GetIdEnc(string sQuery)
        {
            return Convert.ToInt32(Sql(sQuery));
        }

        /// <summary>
        /// Builds a blank PNG of the given size. Each photo test uses a different size (3x2, 4x5),
        /// so the decoded size shows which stored file came back. ToArray copies the bytes out
        /// before the stream is disposed.
        /// </summary>
        static byte[] GetPng(int Ancho, int Alto)
        {
            using (Bitmap bmp = new Bitmap(Ancho, Alto))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        #region Alumno y Maestro

        [Fact]
        public void GetEntityObject_RegresaAlAlumnoYAlMaestro()
        {
            // Deleting 102 as well as 101 guarantees that 102 is absent, so the lookups for it are
            // expected to return null.
            Sql("delete from Alumno where num_doc in (101, 102); delete from Maestro where num_doc in (101, 102);" +
                "insert into Alumno (num_doc, nombre, Email, DiaCorte, Estatus) values (101, 'Ana López', 'ana@flores.mx', 5, 'Activo');" +
                "insert into Maestro (num_doc, nombre, Telefono) values (101, 'Raúl Díaz', '555-0101')");

            CLS_AlumnoInfo alumno = new CLS_AlumnoBAL().GetEntityObject(101);
            Assert.Equal("Ana López", alumno.Nombre);
            Assert.Equal("ana@flores.mx", alumno.Email);
            Assert.Equal(5, alumno.DiaCorte);
            Assert.True(alumno.IdEnc > 0);
            CLS_MaestroInfo maestro = new CLS_MaestroBAL().GetEntityObject(101);
            Assert.Equal("Raúl Díaz", maestro.Nombre);
            Assert.Equal("555-0101", maestro.Telefono);

            Assert.Null(new CLS_AlumnoBAL().GetEntityObject(102));
            Assert.Null(new CLS_MaestroBAL().GetEntityObject(102));
            // An id of 0 is rejected with an exception rather than a query.
            Assert.Equal("No recibí el id del alumno que desea encontrar.", Assert.Throws<Exception>(() => new CLS_AlumnoBAL().GetEntityObject(0)).Message);
        }

        #endregion

        #region Conceptos y notas de remisión

        [Fact]
        public void GetConceptosDelAlumno_RegresaSusConceptosYSuDescripcion()
        {
            // Concept 2013 belongs to alumno 202, so only 2011 and 2012 are expected for 201.
            // OrderBy makes the comparison independent of row order.
            Sql("delete from AlumnoConceptos where Alumno in (201, 202);" +
                "insert into AlumnoConceptos (num_doc, Concepto, Periodicidad, Alumno, Precio) values " +
                "(2011, 'Colegiatura', 'Mensual', 201, 800), (2012, 'Inscripción', 'Anual', 201, 500), (2013, 'Colegiatura', 'Mensual', 202, 800)");
            CLS_AlumnoBAL bal = new CLS_AlumnoBAL();

            Assert.Equal(new[] { 2011, 2012 }, bal.GetConceptosDelAlumno(201).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(new[] { "Colegiatura", "Inscripción" }, bal.GetDescripcionConceptosDelAlumno(201).Split(new[] { ", " }, StringSplitOptions.None).OrderBy(s => s));
            // Alumno 203 has no concepts, so an empty string is expected rather than null.
            Assert.Equal("", bal.GetDescripcionConceptosDelAlumno(203));
        }

        [Fact]
        public void FindBy_AlumnoConcepto_FiltraPorIdConceptoYPeriodicidad()
        {
            // Seeds three concepts for alumno 211: two of them share Concepto and two share
            // Periodicidad, so each filter below picks a different pair.
            Sql("delete from AlumnoConceptos where Alumno = 211;" +
                "insert into AlumnoConceptos (num_doc, Concepto, Periodicidad, Alumno, Importe) values " +
                "(2111, 'Colegiatura', 'Mensual', 211, 800), (2112, 'Colegiatura', 'Anual', 211, 9000), (2113, 'Uniforme', 'Anual', 211, 350)");
            CLS_AlumnoConceptoDAL dal = new CLS_AlumnoConceptoDAL();

            // Only Id is set, so exactly one row (2112, Importe 9000) is expected.
            Assert.Equal(9000m, dal.FindBy(new CLS_AlumnoConceptoInfo { Id = 2112 }).Single().Importe);
            Assert.Equal(new[] { 2111, 2112 }, dal.FindBy(new CLS_AlumnoConceptoInfo { Alumno = 211, Concepto = "Colegiatura" }).Select(c => c.Id).OrderBy(i => i));
            Assert.Equal(new[] { 2112, 2113 }, dal.FindBy(new CLS_AlumnoConceptoInfo { Alumno = 211, Periodicidad = "Anual" }).Select(c => c.Id).OrderBy(i => i));
        }

        [Fact]
        public void GetNotasDeRemisionPendientesDelAlumno_DejaFueraLasPagadas()
        {
            // 3011 has 499.50 paid against 500 and is expected to be left out. 3012 is automatic
            // with 200 paid, and 3013 has no payment, and both are expected. 3014 belongs to
            // alumno 302.
            Sql("delete from PagoRemision where NumeroRemision between 3011 and 3014; delete from NotaDeRemision where IdAlumno in (301, 302);" +
                "insert into NotaDeRemision (num_doc, IdAlumno, IdSocio, TOT_Importe, NombreAlumno, Automatica) values " +
                "(3011, 301, 7, 500, 'Luis', false), (3012, 301, 7, 500, 'Luis', true), (3013, 301, 8, 300, 'Luis', false), (3014, 302, 7, 500, 'Eva', false);" +
                "insert into PagoRemision (NumeroRemision, Importe) values (3011, 499.50), (3012, 200), (3014, 100)");

            var notas = new CLS_AlumnoBAL().GetNotasDeRemisionPendientesDelAlumno(301).OrderBy(n => n.Id).ToList();
            Assert.Equal(new[] { 3012, 3013 }, notas.Select(n => n.Id));
            Assert.True(notas[0].Automatica);
            // After ordering by Id, index 1 is 3013, whose TOT_Importe is 300.
            Assert.Equal(300m, notas[1].Total);
        }

        [Fact]
        public void FindBy_NotaDeRemision_FiltraPorAlumnoSocioYTotal()
        {
            // 4014 shares socio and total with 4011 but belongs to alumno 402, so every filter on
            // IdAlumno 401 must exclude it.
            Sql("delete from NotaDeRemision where IdAlumno in (401, 402);" +
                "insert into NotaDeRemision (num_doc, IdAlumno, IdSocio, TOT_Importe, NombreDeSocio) values " +
                "(4011, 401, 41, 150.50, 'Rosa'), (4012, 401, 42, 150.50, 'Pedro'), (4013, 401, 41, 99, 'Rosa'), (4014, 402, 41, 150.50, 'Rosa')");
            CLS_NotaDeRemisionDAL dal = new CLS_NotaDeRemisionDAL();

            Assert.Equal(new[] { 4011, 4012, 4013 }, dal.FindBy(new CLS_NotaDeRemisionInfo { IdAlumno = 401 }).Select(n => n.Id).OrderBy(i => i));
            Assert.Equal(new[] { 4011, 4013 }, dal.FindBy(new CLS_NotaDeRemisionInfo { IdAlumno = 401, IdSocio = 41 }).Select(n => n.Id).OrderBy(i => i));
            // The filter is on Total only, so both 150.50 rows match whatever their socio is.
            Assert.Equal(new[] { 4011, 4012 }, dal.FindBy(new CLS_NotaDeRemisionInfo { IdAlumno = 401, Total = 150.50m }).Select(n => n.Id).OrderBy(i => i));
            // The expected value comes from the NombreDeSocio column, mapped to NombreSocio.
            Assert.Equal("Pedro", dal.FindBy(new CLS_NotaDeRemisionInfo { Id = 4012 }).Single().NombreSocio);
        }

        #endregion

        #region Fotos

        [Fact]
        public void GetFoto_RegresaLaFotoGuardadaOLaDeNoDisponible()
        {
            Sql("delete from Alumno where num_doc in (501, 502); delete from Maestro where num_doc = 501");
            // Only 501 gets a stored file. 502 exists with no file, to exercise the fallback
            // image.
            int idEncAlumno = GetIdEnc("insert into Alumno (num_doc, nombre) values (501, 'Sofía') returning cve_enc");
            int idEncSinFoto = GetIdEnc("insert into Alumno (num_doc, nombre) values (502, 'Iván') returning cve_enc");
            int idEncMaestro = GetIdEnc("insert into Maestro (num_doc, nombre) values (501, 'Carmen') returning cve_enc");
            // The IdBook is taken from the catalog by name, so nothing is inserted if the book is
            // not listed. Tipo 'E' marks the header, and Campo 'Foto' names the field.
            const string sInsert = "insert into eBook_Archivos (IdBook, Tipo, cve_enc, Campo, Datos) select IdBook, 'E', @enc, 'Foto', @datos from eBook_Catalogo where NombreBook = @book";
            Sql(sInsert, new NpgsqlParameter("enc", idEncAlumno), new NpgsqlParameter("datos", GetPng(3, 2)), new NpgsqlParameter("book", "Alumno"));
            Sql(sInsert, new NpgsqlParameter("enc", idEncMaestro), new NpgsqlParameter("datos", GetPng(4, 5)), new NpgsqlParameter("book", "Maestro"));

            Image fotoAlumno = new CLS_AlumnoBAL().GetFotoDelAlumno(idEncAlumno);
            Assert.Equal(new Size(3, 2), fotoAlumno.Size);
            Image fotoMaestro = new CLS_MaestroBAL().GetFotoDelMaestro(idEncMaestro);
            Assert.Equal(new Size(4, 5), fotoMaestro.Size);
            Image fotoNoDisponible = new CLS_AlumnoBAL().GetFotoDelAlumno(idEncSinFoto);
            // A record with no stored file is expected to yield a 100x100 default image.
            Assert.Equal(new Size(100, 100), fotoNoDisponible.Size);
        }

        #endregion

        #region Visitas

        [Fact]
        public void RegistraVisita_RegistraUnaAlDiaPorAlumnoYPorMaestro()
        {
            Sql("delete from Visitas where Id = 601");
            CLS_AlumnoBAL alumno = new CLS_AlumnoBAL();
            CLS_MaestroBAL maestro = new CLS_MaestroBAL();

            // Repeating the alumno visit on the same day and adding a maestro visit for the same
            // Id must still leave one visit for each type, so visits are counted per Tipo.
            Assert.True(alumno.RegistraVisita(601));
            alumno.RegistraVisita(601);
            maestro.RegistraVisita(601);

            Assert.Equal(1, alumno.GetVisitasTotales(601));
            Assert.Equal(1, maestro.GetVisitasTotales(601));
        }

        [Fact]
        public void GetVisitasDelMes_CuentaSoloLasDelMesActual()
        {
            // Seeds one alumno visit a year back and one maestro visit a month back. Subtracting
            // one month always lands in the previous calendar month, so neither visit counts for
            // the current month.
            Sql("delete from Visitas where Id = 602;" +
                "insert into Visitas (num_doc, Fecha, Tipo, Id) values (6021, localtimestamp - interval '1 year', 'Alumno', 602), (6022, localtimestamp - interval '1 month', 'Maestro', 602)");
            CLS_AlumnoBAL alumno = new CLS_AlumnoBAL();
            CLS_MaestroBAL maestro = new CLS_MaestroBAL();
            alumno.RegistraVisita(602);
            maestro.RegistraVisita(602);

            // Today's registration plus the older seeded row gives 1 visit this month and 2 in
            // total, for each type.
            Assert.Equal(1, alumno.GetVisitasDelMes(602));
            Assert.Equal(2, alumno.GetVisitasTotales(602));
            Assert.Equal(1, maestro.GetVisitasDelMes(602));
            Assert.Equal(2, maestro.GetVisitasTotales(602));
        }

        #endregion

        #region Errores

        [Fact]
        public void IdInvalidoOBusquedaNula_LanzanLosMensajesDelCodigo()
        {
            // Zero and negative ids, and a null search object, are each expected to throw with the
            // exact message text.
            Assert.Equal("Debe especificar el Id del elemento que desea revisar.", Assert.Throws<Exception>(() => new CLS_AlumnoBAL().GetVisitasTotales(0)).Message);
            Assert.Equal("Debe especificar el Id del elemento que desea revisar.", Assert.Throws<Exception>(() => new CLS_MaestroBAL().GetVisitasDelMes(-1)).Message);
            Assert.Equal("No especificó la matricula del alumno.", Assert.Throws<Exception>(() => new CLS_AlumnoBAL().GetNotasDeRemisionPendientesDelAlumno(0)).Message);
            Assert.Equal("No recibí un objeto para hacer la busqueda.", Assert.Throws<Exception>(() => new CLS_AlumnoConceptoDAL().FindBy(null)).Message);
            Assert.Equal("No recibí un objeto para hacer la busqueda.", Assert.Throws<Exception>(() => new CLS_NotaDeRemisionDAL().FindBy(null)).Message);
        }

        [Fact]
        public void BookFueraDelCatalogo_LanzaElMensajeDelCodigo()
        {
            // Appending '_' hides the two books from lookups by name: CLS_Book.GetId then gives 0,
            // and GetHeaderTableName gives null. This shared change is why parallel runs are
            // disabled.
            Sql("update eBook_Catalogo set NombreBook = NombreBook || '_' where NombreBook in ('Alumno', 'NotaDeRemision')");
            try
            {
                Assert.Equal("No fue posible encontrar el id del book [Alumno]. Revisar que exista el book.", Assert.Throws<Exception>(() => new CLS_AlumnoBAL().GetFotoDelAlumno(1)).Message);
                // An empty search object still needs the header table, so the missing book
                // surfaces here too.
                Assert.Equal("No se encontró la tabla de encabezado del book [NotaDeRemision].", Assert.Throws<Exception>(() => new CLS_NotaDeRemisionDAL().FindBy(new CLS_NotaDeRemisionInfo())).Message);
            }
            finally
            {
                // Restores the names even when an assertion fails. Otherwise every later test that
                // looks up these books would fail. rtrim strips all trailing underscores from the
                // two renamed rows.
                Sql("update eBook_Catalogo set NombreBook = rtrim(NombreBook, '_') where NombreBook in ('Alumno_', 'NotaDeRemision_')");
            }
        }

        #endregion
    }
}
