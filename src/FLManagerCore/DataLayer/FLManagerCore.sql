-- Esquema de FLManagerCore: la tabla de encabezado de cada book, la vista de saldos de las notas de remisión
-- y el registro de los books en el catálogo (eBook_Catalogo).

create table if not exists Alumno (
    cve_enc serial primary key,
    num_doc int not null,
    nombre varchar(200),
    direccin varchar(300),
    Email varchar(200),
    DiaCorte int,
    Celular varchar(50),
    FechaNacimiento timestamp,
    Telefono varchar(50),
    Estatus varchar(50)
);

create table if not exists Maestro (
    cve_enc serial primary key,
    num_doc int not null,
    nombre varchar(200),
    Telefono varchar(50),
    Email varchar(200),
    FechaNacimiento timestamp
);

create table if not exists AlumnoConceptos (
    cve_enc serial primary key,
    num_doc int not null,
    Concepto varchar(200),
    Periodicidad varchar(50),
    Alumno int,
    Precio numeric(18, 2),
    Importe numeric(18, 2),
    PorcDescuento numeric(18, 2),
    Descuento numeric(18, 2),
    UltFhaCargada timestamp
);

create table if not exists NotaDeRemision (
    cve_enc serial primary key,
    num_doc int not null,
    FHA_Alta timestamp,
    NombreDeSocio varchar(200),
    FechaDeRemision timestamp,
    IdSocio int,
    TOT_Importe numeric(18, 2),
    Informacion varchar(500),
    IdAlumno int,
    NombreAlumno varchar(200),
    Automatica boolean
);

create table if not exists Visitas (
    cve_enc serial primary key,
    num_doc int not null,
    Fecha timestamp,
    Tipo varchar(50),
    Id int
);

-- Pagos hechos a las notas de remisión
create table if not exists PagoRemision (
    NumeroRemision int not null,
    Importe numeric(18, 2) not null
);

create or replace view uvwSaldoRemision as
    select NumeroRemision, sum(Importe) as ImpPagado from PagoRemision group by NumeroRemision;

insert into eBook_Catalogo (NombreBook, TablaEncabezado) values
    ('Alumno', 'Alumno'),
    ('Maestro', 'Maestro'),
    ('AlumnoConceptos', 'AlumnoConceptos'),
    ('NotaDeRemision', 'NotaDeRemision'),
    ('Visitas', 'Visitas')
on conflict (NombreBook) do nothing;
