#!/usr/bin/env bash
# Builds the Access ODBC driver stand-in (accessodbc.c) against Debian's SQLite ODBC driver and writes the
# odbcinst.ini that registers it as "Microsoft Access Driver (*.mdb, *.accdb)". Needs unixodbc-dev and
# libsqliteodbc. Output: stubs/AccessOdbc/out/ (point ODBCSYSINI at it).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
sqlite="$(dpkg -L libsqliteodbc | grep '/libsqlite3odbc\.so$' | head -n 1)"
mkdir -p "$here/out"
cc -shared -fPIC -O2 -o "$here/out/libaccessodbc.so" "$here/accessodbc.c" \
    -DSQLITE_ODBC_PATH="\"$sqlite\"" -Wl,--no-as-needed "$sqlite" -Wl,-rpath,"$(dirname "$sqlite")" -ldl
cat > "$here/out/odbcinst.ini" <<INI
[Microsoft Access Driver (*.mdb, *.accdb)]
Description=Stand-in for the Microsoft Access ODBC driver, on SQLite
Driver=$here/out/libaccessodbc.so
INI
echo "$here/out"
