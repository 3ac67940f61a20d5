-- Stand-in del framework NASA sobre PostgreSQL (en lugar de SQL Server):
-- el catálogo de books, los archivos guardados en sus campos y las funciones de SQL Server que llama el T-SQL de las DAL.

create table if not exists eBook_Catalogo (
    IdBook serial primary key,
    NombreBook varchar(100) not null unique,
    TablaEncabezado varchar(100) not null
);

create table if not exists eBook_Archivos (
    IdBook int not null,
    Tipo char(1) not null,
    cve_enc int not null,
    Campo varchar(100) not null,
    Datos bytea,
    primary key (IdBook, Tipo, cve_enc, Campo)
);

create or replace function isnull(anycompatible, anycompatible) returns anycompatible
    language sql immutable as 'select coalesce($1, $2)';
create or replace function getdate() returns timestamp
    language sql stable as 'select localtimestamp';
create or replace function year(timestamp) returns int
    language sql immutable as 'select extract(year from $1)::int';
create or replace function month(timestamp) returns int
    language sql immutable as 'select extract(month from $1)::int';
-- T-SQL lee un entero como días después del 1900-01-01; sólo se usa la parte de días (dd)
create or replace function datediff(text, int, timestamp) returns int
    language sql immutable as 'select $3::date - date ''1900-01-01''';
create or replace function dateadd(text, int, int) returns timestamp
    language sql immutable as 'select (date ''1900-01-01'' + $2 + $3)::timestamp';
