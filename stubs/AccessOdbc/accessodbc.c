/*
 * A stand-in for the Microsoft Access ODBC driver ("Microsoft Access Driver (*.mdb, *.accdb)"), for runs and
 * tests on this machine only. It is not Access: it is a thin unixODBC driver linked to Debian's SQLite ODBC
 * driver (libsqlite3odbc.so), which does all the work. Every ODBC function this file does not define is found
 * in that library. Only what the Access dialect of ODBCClient needs is defined here:
 *   SQLDriverConnect: Dbq=<path> becomes SQLite's Database=<path>, with '\' back to '/';
 *   SQLPrepare, SQLExecDirect: "select top N ..." becomes "select ... limit N", and " & " becomes " || ".
 * Build: stubs/AccessOdbc/build.sh (writes odbcinst.ini beside the library; set ODBCSYSINI to that folder).
 */
#include <ctype.h>
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <sql.h>
#include <sqlext.h>

typedef SQLRETURN (*driver_connect_fn)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT, SQLSMALLINT *, SQLUSMALLINT);
typedef SQLRETURN (*statement_fn)(SQLHSTMT, SQLCHAR *, SQLINTEGER);

/* SQLite's own function of that name */
static void *sqlite_function(const char *name)
{
    static void *library;
    if (!library)
        library = dlopen(SQLITE_ODBC_PATH, RTLD_NOW);
    return library ? dlsym(library, name) : NULL;
}

static char *copy_text(const SQLCHAR *text, SQLINTEGER length)
{
    size_t n = length == SQL_NTS ? strlen((const char *)text) : (size_t)length;
    char *copy = malloc(n + 1);
    memcpy(copy, text, n);
    copy[n] = '\0';
    return copy;
}

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC hdbc, SQLHWND hwnd, SQLCHAR *in, SQLSMALLINT in_length, SQLCHAR *out,
                                   SQLSMALLINT out_max, SQLSMALLINT *out_length, SQLUSMALLINT completion)
{
    char *source = copy_text(in, in_length);
    char *target = calloc(strlen(source) + 16, 1);
    for (char *pair = strtok(source, ";"); pair; pair = strtok(NULL, ";"))
    {
        if (strncasecmp(pair, "Dbq=", 4) == 0)
        {
            strcat(target, "Database=");
            for (char *c = pair + 4; *c; c++)
                strncat(target, *c == '\\' ? "/" : c, 1);
        }
        else
            strcat(target, pair);
        strcat(target, ";");
    }
    SQLRETURN result = ((driver_connect_fn)sqlite_function("SQLDriverConnect"))(hdbc, hwnd, (SQLCHAR *)target, SQL_NTS, out, out_max, out_length, completion);
    free(source);
    free(target);
    return result;
}

/* The Access SQL of a statement as SQLite reads it */
static char *to_sqlite(const SQLCHAR *text, SQLINTEGER length)
{
    char *source = copy_text(text, length);
    char *target = calloc(2 * strlen(source) + 32, 1);
    const char *s = source, *limit = NULL;
    size_t limit_length = 0;
    while (isspace((unsigned char)*s))
        s++;
    if (strncasecmp(s, "select", 6) == 0 && isspace((unsigned char)s[6]))
    {
        const char *t = s + 6;
        while (isspace((unsigned char)*t))
            t++;
        if (strncasecmp(t, "top", 3) == 0 && isspace((unsigned char)t[3]))
        {
            limit = t + 3;
            while (isspace((unsigned char)*limit))
                limit++;
            while (isdigit((unsigned char)limit[limit_length]))
                limit_length++;
            strcat(target, "select ");
            s = limit + limit_length;
        }
    }
    for (char *o = target + strlen(target); *s; s++)
    {
        if (s[0] == ' ' && s[1] == '&' && s[2] == ' ')
        {
            strcpy(o, " || ");
            o += 4;
            s += 2;
        }
        else
            *o++ = *s;
    }
    if (limit_length)
    {
        strcat(target, " limit ");
        strncat(target, limit, limit_length);
    }
    free(source);
    return target;
}

SQLRETURN SQL_API SQLPrepare(SQLHSTMT hstmt, SQLCHAR *text, SQLINTEGER length)
{
    char *sql = to_sqlite(text, length);
    SQLRETURN result = ((statement_fn)sqlite_function("SQLPrepare"))(hstmt, (SQLCHAR *)sql, SQL_NTS);
    free(sql);
    return result;
}

SQLRETURN SQL_API SQLExecDirect(SQLHSTMT hstmt, SQLCHAR *text, SQLINTEGER length)
{
    char *sql = to_sqlite(text, length);
    SQLRETURN result = ((statement_fn)sqlite_function("SQLExecDirect"))(hstmt, (SQLCHAR *)sql, SQL_NTS);
    free(sql);
    return result;
}
