#!/usr/bin/env bash
# Starts Debian's MariaDB when it is not running, lets root@localhost log in over TCP with the
# empty password that the forms give, and loads the stand-in databases (stubs/*.sql) afresh.
set -e
here=$(dirname "$(readlink -f "$0")")
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null
fi
mariadb -uroot -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('')"
for f in "$here"/db_*.sql; do
  mariadb -uroot < "$f"
done
