#!/bin/sh
# Serves the web root $1 (default src) at http://127.0.0.1:$2/ (default 8080): nginx passes each request
# to fastcgi-mono-server4 on 127.0.0.1:$3 (default 9000). Runs until stopped; nginx's files go in run/$2.
set -e
conf=$(cd "$(dirname "$0")" && pwd)
root=$(cd "${1:-src}" && pwd)
port=${2:-8080}
fcgi=${3:-9000}
run=$conf/../run/$port
mkdir -p "$run"
sed -e "s|@ROOT@|$root|; s|@PORT@|$port|; s|@FCGI@|$fcgi|" "$conf/nginx.conf" > "$run/nginx.conf"
nginx -p "$run" -c nginx.conf -e error.log &
exec fastcgi-mono-server4 /applications=/:"$root"/ /socket=tcp:127.0.0.1:"$fcgi"
