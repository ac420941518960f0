#!/usr/bin/env bash
# Installs what the program and its tests need on Debian (Mono, Xvfb, MariaDB, PHP with the
# Laravel framework), then starts MariaDB with the stand-in databases (stubs/mariadb.sh).
set -e
cd "$(dirname "$(readlink -f "$0")")"
need=""
for p in mono-complete xvfb xauth mariadb-server php-cli php-laravel-framework; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
bash stubs/mariadb.sh
