-- Stand-in for SQL Server (stubs/SqlServer): what T-SQL has and PostgreSQL lacks, in schema tsql of the
-- database. The stand-in runs this file at its start; its connections search dbo, tsql, public.
CREATE SCHEMA IF NOT EXISTS tsql;

-- bit columns are PostgreSQL booleans: T-SQL compares them with 0 and 1 and assigns 0 and 1 to them.
CREATE OR REPLACE FUNCTION tsql.bool_int_eq(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION tsql.bool_int_ne(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> ($2 <> 0)';
CREATE OR REPLACE FUNCTION tsql.int_bool_eq(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) = $2';
CREATE OR REPLACE FUNCTION tsql.int_bool_ne(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) <> $2';
DO $$ BEGIN
  CREATE OPERATOR tsql.= (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql.bool_int_eq);
  CREATE OPERATOR tsql.<> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql.bool_int_ne);
  CREATE OPERATOR tsql.= (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql.int_bool_eq);
  CREATE OPERATOR tsql.<> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql.int_bool_ne);
  -- string + string
  CREATE OPERATOR tsql.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL;
END $$;
UPDATE pg_cast SET castcontext = 'a'
 WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype AND castcontext = 'e';
-- COALESCE(bit column, @p), where LINQ to SQL sends the default (false) as an int parameter: an int, as
-- T-SQL's type precedence gives it and as LINQ to SQL reads it back.
CREATE OR REPLACE FUNCTION tsql.coalesce(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE OR REPLACE FUNCTION tsql.coalesce(boolean, integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1::integer, $2)';

-- GETDATE(): the local time in whole 1/300 s, as SQL Server's datetime keeps it, so that the value comes
-- back equal when SqlClient sends it again as a datetime (LINQ to SQL's update checks compare it).
CREATE OR REPLACE FUNCTION tsql.getdate() RETURNS timestamp LANGUAGE sql STABLE AS $$
  SELECT date_trunc('second', localtimestamp)
    + round((extract(microseconds FROM localtimestamp)::numeric % 1000000) * 3 / 10000) * 10000 / 3 * interval '1 microsecond'
$$;

-- DATALENGTH: bytes as SQL Server keeps them (nvarchar: two a character)
CREATE OR REPLACE FUNCTION tsql.datalength(text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT 2 * length($1)';
CREATE OR REPLACE FUNCTION tsql.datalength(bytea) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT octet_length($1)';

-- SUM and AVG keep the type of their argument (SUM of int is int, AVG of int is a truncated int).
CREATE OR REPLACE FUNCTION tsql.avg_acc(s numeric[], v numeric) RETURNS numeric[] LANGUAGE sql IMMUTABLE
  AS 'SELECT CASE WHEN v IS NULL THEN s ELSE ARRAY[s[1] + 1, s[2] + v] END';
CREATE OR REPLACE FUNCTION tsql.avg_acc(s numeric[], v integer) RETURNS numeric[] LANGUAGE sql IMMUTABLE AS 'SELECT tsql.avg_acc(s, v::numeric)';
CREATE OR REPLACE FUNCTION tsql.avg_acc(s numeric[], v bigint) RETURNS numeric[] LANGUAGE sql IMMUTABLE AS 'SELECT tsql.avg_acc(s, v::numeric)';
CREATE OR REPLACE FUNCTION tsql.avg_acc(s numeric[], v double precision) RETURNS numeric[] LANGUAGE sql IMMUTABLE AS 'SELECT tsql.avg_acc(s, v::numeric)';
CREATE OR REPLACE FUNCTION tsql.avg_entero(s numeric[]) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN s[1] = 0 THEN NULL ELSE trunc(s[2] / s[1])::integer END';
CREATE OR REPLACE FUNCTION tsql.avg_largo(s numeric[]) RETURNS bigint LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN s[1] = 0 THEN NULL ELSE trunc(s[2] / s[1])::bigint END';
CREATE OR REPLACE FUNCTION tsql.avg_numerico(s numeric[]) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN s[1] = 0 THEN NULL ELSE s[2] / s[1] END';
CREATE OR REPLACE FUNCTION tsql.avg_doble(s numeric[]) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN s[1] = 0 THEN NULL ELSE (s[2] / s[1])::double precision END';
DO $$ BEGIN
  CREATE AGGREGATE tsql.sum(integer) (SFUNC = int4pl, STYPE = integer);
  CREATE AGGREGATE tsql.sum(bigint) (SFUNC = int8pl, STYPE = bigint);
  CREATE AGGREGATE tsql.sum(numeric) (SFUNC = numeric_add, STYPE = numeric);
  CREATE AGGREGATE tsql.sum(double precision) (SFUNC = float8pl, STYPE = double precision);
  CREATE AGGREGATE tsql.avg(integer) (SFUNC = tsql.avg_acc, STYPE = numeric[], INITCOND = '{0,0}', FINALFUNC = tsql.avg_entero);
  CREATE AGGREGATE tsql.avg(bigint) (SFUNC = tsql.avg_acc, STYPE = numeric[], INITCOND = '{0,0}', FINALFUNC = tsql.avg_largo);
  CREATE AGGREGATE tsql.avg(numeric) (SFUNC = tsql.avg_acc, STYPE = numeric[], INITCOND = '{0,0}', FINALFUNC = tsql.avg_numerico);
  CREATE AGGREGATE tsql.avg(double precision) (SFUNC = tsql.avg_acc, STYPE = numeric[], INITCOND = '{0,0}', FINALFUNC = tsql.avg_doble);
EXCEPTION WHEN duplicate_function OR duplicate_object THEN NULL;
END $$;

-- DATEADD, DATEDIFF, DATEPART; the part comes as a canonical name (year, quarter, month, dayofyear, day,
-- week, weekday, hour, minute, second, millisecond).
CREATE OR REPLACE FUNCTION tsql.dateadd(parte text, n double precision, f timestamp) RETURNS timestamp
LANGUAGE sql IMMUTABLE AS $$
  SELECT f + trunc(n)::int * CASE parte
    WHEN 'year' THEN interval '1 year' WHEN 'quarter' THEN interval '3 months' WHEN 'month' THEN interval '1 month'
    WHEN 'week' THEN interval '7 days' WHEN 'hour' THEN interval '1 hour' WHEN 'minute' THEN interval '1 minute'
    WHEN 'second' THEN interval '1 second' WHEN 'millisecond' THEN interval '1 millisecond'
    WHEN 'microsecond' THEN interval '1 microsecond' ELSE interval '1 day' END
$$;

CREATE OR REPLACE FUNCTION tsql.datediff(parte text, a timestamp, b timestamp) RETURNS integer
LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE parte
    WHEN 'year' THEN (extract(year FROM b) - extract(year FROM a))::int
    WHEN 'quarter' THEN ((extract(year FROM b) * 4 + extract(quarter FROM b)) - (extract(year FROM a) * 4 + extract(quarter FROM a)))::int
    WHEN 'month' THEN ((extract(year FROM b) * 12 + extract(month FROM b)) - (extract(year FROM a) * 12 + extract(month FROM a)))::int
    WHEN 'week' THEN (floor((b::date - date '1900-01-07') / 7.0) - floor((a::date - date '1900-01-07') / 7.0))::int
    WHEN 'hour' THEN ((extract(epoch FROM date_trunc('hour', b)) - extract(epoch FROM date_trunc('hour', a))) / 3600)::int
    WHEN 'minute' THEN ((extract(epoch FROM date_trunc('minute', b)) - extract(epoch FROM date_trunc('minute', a))) / 60)::int
    WHEN 'second' THEN (extract(epoch FROM date_trunc('second', b)) - extract(epoch FROM date_trunc('second', a)))::int
    WHEN 'millisecond' THEN ((extract(epoch FROM date_trunc('milliseconds', b)) - extract(epoch FROM date_trunc('milliseconds', a))) * 1000)::int
    ELSE (b::date - a::date) END
$$;

CREATE OR REPLACE FUNCTION tsql.datepart(parte text, f timestamp) RETURNS integer
LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE parte
    WHEN 'weekday' THEN extract(dow FROM f)::int + 1
    WHEN 'dayofyear' THEN extract(doy FROM f)::int
    WHEN 'week' THEN ((extract(doy FROM f)::int + extract(dow FROM date_trunc('year', f))::int - 1) / 7) + 1
    WHEN 'millisecond' THEN (extract(milliseconds FROM f)::int % 1000)
    ELSE date_part(parte, f)::int END
$$;

CREATE OR REPLACE FUNCTION tsql.charindex(buscado text, texto text, desde integer) RETURNS integer
LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN strpos(substr(texto, greatest(desde, 1)), buscado) = 0 THEN 0
              ELSE strpos(substr(texto, greatest(desde, 1)), buscado) + greatest(desde, 1) - 1 END
$$;

CREATE OR REPLACE FUNCTION tsql.isnumeric(texto text) RETURNS integer
LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN texto ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$;

-- CONVERT(varchar, date, style) for the styles in use.
CREATE OR REPLACE FUNCTION tsql.convert_texto(v anyelement, estilo integer) RETURNS text
LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN pg_typeof(v) IN ('timestamp without time zone'::regtype, 'date'::regtype, 'timestamp with time zone'::regtype)
    THEN to_char(v::timestamp, CASE estilo
      WHEN 101 THEN 'MM/DD/YYYY' WHEN 103 THEN 'DD/MM/YYYY' WHEN 104 THEN 'DD.MM.YYYY' WHEN 105 THEN 'DD-MM-YYYY'
      WHEN 108 THEN 'HH24:MI:SS' WHEN 110 THEN 'MM-DD-YYYY' WHEN 111 THEN 'YYYY/MM/DD' WHEN 112 THEN 'YYYYMMDD'
      WHEN 120 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 121 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 23 THEN 'YYYY-MM-DD'
      WHEN 126 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS' ELSE 'Mon DD YYYY HH12:MIAM' END)
    ELSE v::text END
$$;
